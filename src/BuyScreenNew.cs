using System;
using UnityEngine;

/// <summary>
/// The ruby shop: one button per ruby pack, labelled with its rubies and store price.
/// </summary>
public class BuyScreenNew : IngamePopup
{
	public GameObject packs;

	private static readonly PurchaseKind[] RubyPacks = { PurchaseKind.rubies_small, PurchaseKind.rubies_medium, PurchaseKind.rubies_large };

	public static void ShowPopup(Action onClose = null)
	{
		BuyScreenNew popup = PrefabLibrary.GetPreloadedPopup(typeof(BuyScreenNew)) as BuyScreenNew;
		popup.onClose = onClose;
		popup.StartAnimation();
	}

	/// <summary>
	/// A click starts the store purchase and closes the shop without waiting for the answer, as the
	/// VIP popup does; the rubies come when the store answers.
	/// </summary>
	protected override void ManualStart()
	{
		foreach (PurchaseKind kind in BuyScreenNew.RubyPacks)
		{
			GameObject go = NGUITools.AddChild(this.packs);
			go.name = kind.ToString();
			NGUITools.AddChild(go).AddComponent<UILabel>().text = Payments.GetItemValue(kind) + " [ruby] " + Payments.GetItemPrice(kind);
			EventDelegate.Set(go.AddComponent<UIButton>().onClick, delegate
			{
				Payments.Purchase(kind);
				this.Close();
			});
		}
	}
}
