using System.Text.Json;
using UnityEngine;

/// <summary>
/// The save: The.progress as JSON in PlayerPrefs, and a copy on the game server once logged in.
/// Editor and server-level games play on a throwaway save and are never saved.
/// </summary>
public static class Saves
{
	private const string ProgressKey = "progress";

	private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

	public static string Serialize(Progress progress)
	{
		return JsonSerializer.Serialize(progress, Saves.options);
	}

	public static Progress Deserialize(string json)
	{
		return string.IsNullOrEmpty(json) ? null : JsonSerializer.Deserialize<Progress>(json, Saves.options);
	}

	/// <summary>
	/// The locally saved progress, or null when there is none.
	/// </summary>
	public static Progress LoadProgress()
	{
		return Saves.Deserialize(PlayerPrefs.GetString(Saves.ProgressKey));
	}

	public static void SaveProgress()
	{
		if (The.progress == null || The.gameKind == GameKind.Editor || The.gameKind == GameKind.RandomServerLevel)
		{
			return;
		}
		PlayerPrefs.SetString(Saves.ProgressKey, Saves.Serialize(The.progress));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Saves locally and, when logged in at the server, sends the save there too.
	/// </summary>
	public static void SaveProgressToServer()
	{
		Saves.SaveProgress();
		if (Auth.currentAuth == null || The.progress == null || The.gameKind == GameKind.Editor || The.gameKind == GameKind.RandomServerLevel)
		{
			return;
		}
		Server.SendPostRequest(Server.WrapRequest(new SaveProgressRequest(Saves.Serialize(The.progress))), delegate(WWWRequest request)
		{
			Debug.Log("Progress saved on the server");
		}, delegate(WWWRequest request)
		{
			Debug.LogWarning("Saving progress on the server failed");
		});
	}
}
