using UnityEngine;

/// <summary>
/// Scene choice and pause across the game.
/// </summary>
public static class GlobalLogic
{
	/// <summary>
	/// Every campaign's map is the one world-map scene; it shows the campaign that
	/// ScenesLogic.GetCurrentWorldmapCampaign gives.
	/// </summary>
	public static int GetWorldMapScene(Campaign campaign)
	{
		return (int)Scenes.WorldMap;
	}

	/// <summary>
	/// Pause is a stopped clock: the game time runs again.
	/// </summary>
	public static void ResetPause()
	{
		Time.timeScale = 1f;
	}
}
