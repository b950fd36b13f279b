using System;
using UnityEngine;

/// <summary>
/// The defeat screen: why the level was lost, replay (only while lives remain) or quit. The close
/// button runs onClose, the way the caller chose.
/// </summary>
public class LoseLevelPopup : IngamePopup
{
	public UILabel loseTextLabel;
	public UIButton replayButton;
	public UIButton quitButton;

	public static void ShowPopup(LostCondition lostCondition, Action onClose)
	{
		LoseLevelPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(LoseLevelPopup)) as LoseLevelPopup;
		UIUtils.Localize(popup.loseTextLabel, lostCondition.ToString());
		NGUITools.SetActiveSelf(popup.replayButton.gameObject, Wealth.IsLivesOk());
		popup.onClose = onClose;
		popup.StartAnimation();
	}

	/// <summary>
	/// Both buttons cancel, so the way chosen replaces onClose.
	/// </summary>
	protected override void ManualStart()
	{
		EventDelegate.Set(this.replayButton.onClick, delegate
		{
			this.Cancel();
			ScenesLogic.Replay();
		});
		EventDelegate.Set(this.quitButton.onClick, delegate
		{
			this.Cancel();
			ScenesLogic.QuitGame();
		});
	}
}
