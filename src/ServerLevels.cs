using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Random-level games: the server picks one of the game's levels and it is played as a
/// RandomServerLevel game.
/// </summary>
public static class ServerLevels
{
	/// <summary>
	/// Whether the level being played was asked for as a reviewed one; "next" and "replay" ask
	/// for the same kind again.
	/// </summary>
	public static bool currentLevelIsChecked;

	public static void PlayRandomLevel(bool isChecked)
	{
		ServerLevels.currentLevelIsChecked = isChecked;
		List<LevelConfig> levels = new List<LevelConfig>();
		foreach (Campaign campaign in CampaignSetup.Campaigns.Keys)
		{
			levels.AddRange(CampaignConfig.GetCampaign(campaign).Levels);
		}
		Server.SendPostRequest(new RandomLevelRequest(isChecked, levels.Count), (WWWRequest request) =>
		{
			int index = WWWRequestEncoder.DecodeResponse<int>(request, RandomLevelRequest.DeserializeIndex);
			ScenesLogic.LoadRandomServerLevel(levels[index]);
		}, (WWWRequest request) =>
		{
			Debug.LogError("No random level from the server: " + request.error);
		});
	}
}
