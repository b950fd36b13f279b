using System;
using UnityEngine;

/// <summary>
/// Offers a spell for gold. AddMoves gives addMovesCount more moves; short of gold, the gold
/// screen opens for the price and buys the spell once the rubies are exchanged.
/// </summary>
public class SpellPopup : IngamePopup
{
	public UILabel spellLabel;
	public UILabel priceLabel;
	public UIButton useButton;

	public int addMovesCount = 5;
	public int goldPrice = 50;

	private SpellKind spellKind;
	private bool free;
	private bool closeOnUse;

	/// <summary>
	/// canBuy shows the buy button, free gives the spell without gold, closeOnUse closes the popup
	/// once the spell is used.
	/// </summary>
	public static void ShowPopup(SpellKind spellKind, Action onClose, bool canBuy, bool free, bool closeOnUse)
	{
		SpellPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(SpellPopup)) as SpellPopup;
		popup.spellKind = spellKind;
		popup.free = free;
		popup.closeOnUse = closeOnUse;
		UIUtils.Localize(popup.spellLabel, "Spell" + spellKind);
		popup.priceLabel.text = free ? string.Empty : popup.goldPrice + " [gold]";
		NGUITools.SetActiveSelf(popup.useButton.gameObject, canBuy);
		popup.onClose = onClose;
		popup.StartAnimation();
	}

	protected override void ManualStart()
	{
		EventDelegate.Set(this.useButton.onClick, this.UseSpell);
	}

	/// <summary>
	/// Only AddMoves has an effect here; another kind takes no gold.
	/// </summary>
	private void UseSpell()
	{
		if (this.spellKind != SpellKind.AddMoves)
		{
			Debug.LogWarning("No effect for spell " + this.spellKind);
			return;
		}
		if (!this.free)
		{
			if (ProgressLogic.GetCurrentGold() < this.goldPrice)
			{
				BuyGoldScreenNew.ShowPopup(this.goldPrice, "YouNeedMoreGoldDescr2", null, this.UseSpell);
				return;
			}
			ProgressLogic.AddGold(-this.goldPrice);
		}
		The.gameLogic.LeftMoves += this.addMovesCount;
		MovesPanel movesPanel = UnityEngine.Object.FindObjectOfType<MovesPanel>();
		if (movesPanel != null)
		{
			movesPanel.Sync();
		}
		if (this.closeOnUse)
		{
			this.Close();
		}
	}
}
