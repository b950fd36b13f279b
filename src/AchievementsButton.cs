/*
 * Options-panel button that opens the leaderboard and achievements UI. Sync shows it only when
 * leaderboards are enabled and Google login is unavailable. The static instance lets SyncInstance
 * resync the live button from other code.
 */
using UnityEngine;

public class AchievementsButton : SimpleButton
{
	private static AchievementsButton instance;

	internal void DefaultFill()
	{
	}

	private void Awake()
	{
		this.DefaultFill();
		AchievementsButton.instance = this;
	}

	private void OnDestroy()
	{
		// Clears the static slot only if it still points here, so a newer instance registered in
		// its own Awake is not wiped.
		if (AchievementsButton.instance == this)
		{
			AchievementsButton.instance = null;
		}
	}

	private void Start()
	{
		this.Sync();
	}

	private void OnClick()
	{
		this.OpenLeaderboards();
	}

	private void OpenLeaderboards()
	{
		LeaderboardAchievementService.ShowUI();
	}

	private void SyncVisibility()
	{
		if (Integration.EnabledLeaderboards() && !Auth.CanLoginWithGoogle())
		{
			NGUITools.SetActiveSelf(base.gameObject, true);
		}
		else
		{
			NGUITools.SetActiveSelf(base.gameObject, false);
		}
	}

	internal void Sync()
	{
		this.SyncVisibility();
	}

	public static void SyncInstance()
	{
		if (AchievementsButton.instance != null)
		{
			AchievementsButton.instance.Sync();
		}
	}
}
