// Stand-in for the Google Play Games plugin's PlayGamesPlatform: records which leaderboard was asked for and
// hands the request to UnityEngine.Social.
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		private static PlayGamesPlatform instance;

		// The leaderboard ids asked for, in order.
		public readonly System.Collections.Generic.List<string> shownLeaderboards = new System.Collections.Generic.List<string>();

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (PlayGamesPlatform.instance == null)
				{
					PlayGamesPlatform.instance = new PlayGamesPlatform();
				}
				return PlayGamesPlatform.instance;
			}
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			Debug.Log("PlayGamesPlatform.ShowLeaderboardUI: " + leaderboardId);
			this.shownLeaderboards.Add(leaderboardId);
			Social.ShowLeaderboardUI();
		}
	}
}
