using System;
using UnityEngine;

/// <summary>
/// The gold packs for rubies, one BuyGoldButton each. onConvert, when set, runs after an exchange
/// in place of the gold notice.
/// </summary>
public class BuyGoldBigScreenNew : IngamePopup
{
	public GameObject packs;

	public Action onConvert;

	protected override void ManualStart()
	{
		foreach (GoldPackConfig packConfig in RubySetup.GoldExchangeRatesDict.Values)
		{
			GameObject go = NGUITools.AddChild(this.packs);
			go.name = packConfig.Pack.ToString();
			NGUITools.AddChild(go).AddComponent<UILabel>().text = packConfig.Gold + " [gold] " + packConfig.Rubies + " [ruby]";
			go.AddComponent<BuyGoldButton>().SetPack(this, packConfig);
		}
	}
}
