using UnityEngine;

/// <summary>
/// Asks before leaving the level; the close button stays in it.
/// </summary>
public class QuitMissionPopup : IngamePopup
{
	public UILabel missionLabel;

	public static void ShowPopup(LevelConfig level)
	{
		QuitMissionPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(QuitMissionPopup)) as QuitMissionPopup;
		popup.missionLabel.text = level.GetShortTargetText();
		popup.StartAnimation();
	}

	/// <summary>
	/// Leaving counts as a manual loss, as the pause popup's way to the menu does.
	/// </summary>
	public void QuitMission()
	{
		this.Close();
		The.gameLogic.Lose(LostCondition.ManualLost, ScenesLogic.QuitGame);
	}
}
