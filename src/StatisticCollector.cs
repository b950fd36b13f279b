using UnityEngine;

/// <summary>
/// Reports to the game's support on the server.
/// </summary>
public static class StatisticCollector
{
	/// <summary>
	/// Sends the player's message; withProgress attaches the save so support can see where the
	/// player stands.
	/// </summary>
	public static void SupportEvent(string message, bool withProgress)
	{
		string progress = (withProgress && The.progress != null) ? Saves.Serialize(The.progress) : null;
		Server.SendPostRequest(Server.WrapRequest(new SupportRequest(message, progress)), delegate(WWWRequest request)
		{
			Debug.Log("Support message sent");
		}, delegate(WWWRequest request)
		{
			Debug.LogWarning("Support message failed");
		});
	}
}
