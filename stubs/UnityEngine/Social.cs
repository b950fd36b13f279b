// Stand-in for UnityEngine.Social (Unity engine): the local social platform; records scores and UI requests.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		// Test settings and records.
		public static bool authenticationSucceeds = true;
		public static readonly List<string> reportedScores = new List<string>();
		public static int leaderboardUIShown;

		public static ILocalUser localUser = new LocalUser();

		public static void ShowLeaderboardUI()
		{
			Debug.Log("Social.ShowLeaderboardUI");
			Social.leaderboardUIShown++;
		}

		// Recorded as "board:score"; refused while nobody is signed in.
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = Social.localUser.authenticated;
			if (ok)
			{
				Social.reportedScores.Add(board + ":" + score);
			}
			Debug.Log("Social.ReportScore " + board + " " + score + (ok ? "" : " refused: not authenticated"));
			if (callback != null)
			{
				callback(ok);
			}
		}

		internal static void Reset()
		{
			Social.authenticationSucceeds = true;
			Social.reportedScores.Clear();
			Social.leaderboardUIShown = 0;
			Social.localUser = new LocalUser();
		}
	}
}
