using System;
using UnityEngine;

/// <summary>
/// Leaderboards over the social platform (Play Games): sign-in, scores and their screens. One
/// leaderboard per level, named as GooglePlus names them.
/// </summary>
public class LeaderboardAchievementService
{
	public static readonly LeaderboardAchievementService instance = new LeaderboardAchievementService();

	public string GetLeaderboardId(string campaign, int index)
	{
		return GooglePlus.GetLeaderboardName(index, campaign);
	}

	/// <summary>
	/// Signs the local user in; the callback gets whether it worked.
	/// </summary>
	public static void Init(Action<bool> callback)
	{
		Social.localUser.Authenticate(delegate(bool success)
		{
			Debug.Log("Social sign-in: " + success);
			callback(success);
		});
	}

	public static bool IsAuthenticated()
	{
		return Social.localUser.authenticated;
	}

	public static string GetUserId()
	{
		return Social.localUser.id;
	}

	public static void PublishScore(string campaign, int index, long score)
	{
		Social.ReportScore(score, LeaderboardAchievementService.instance.GetLeaderboardId(campaign, index), delegate(bool success)
		{
			Debug.Log("Score " + score + " reported for " + campaign + " " + index + ": " + success);
		});
	}

	public static void ShowLeaderboard(string id)
	{
		GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(id);
	}

	public static void ShowUI()
	{
		Social.ShowLeaderboardUI();
	}
}
