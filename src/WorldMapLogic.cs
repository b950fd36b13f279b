using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The world map scene's root. It registers itself while it exists, finds level buttons among its
/// children and puts the avatars of the player and the friends on them.
/// </summary>
public class WorldMapLogic : MonoBehaviour
{
	private static WorldMapLogic instance;

	private List<LevelButtonNew> levelButtons;

	private List<FriendInfo> placedFriends;

	public static WorldMapLogic GetInstance()
	{
		return WorldMapLogic.instance;
	}

	private void Awake()
	{
		WorldMapLogic.instance = this;
	}

	private void Start()
	{
		// The avatars of an earlier map went with it.
		LevelButtonNew.ClearFriendsOnMap();
	}

	private void Update()
	{
		// The first frame places the avatars, once every level button has started and knows its
		// level; a friends list that arrives later is placed too.
		if (Friends.GetFriends() != this.placedFriends)
		{
			this.PlaceFriends();
		}
	}

	/// <summary>
	/// The player goes on the current level; each friend, once the server has answered with the
	/// friend's levels, on the level after the last one completed in the highest campaign.
	/// </summary>
	private void PlaceFriends()
	{
		this.placedFriends = Friends.GetFriends();
		this.PlaceFriend(Friends.GetMyInfo(), ProgressLogic.GetCurrentLevelAndCampaign());
		foreach (FriendInfo friend in this.placedFriends)
		{
			friend.GetAdditionalData(this.PlaceFriendByAnswer, false, true);
		}
	}

	private void PlaceFriendByAnswer(FriendInfoResponse response, FriendInfo friend)
	{
		// The answer may come after the map has gone, or without the levels when the request failed.
		if (this == null || response == null || response.campaigns == null)
		{
			return;
		}
		DictionaryFixed<Campaign, CampaignInfo> levels = response.campaigns.levels;
		Campaign campaign = WorldMapLogic.GetMaxCampaignFromListWithLevels(levels);
		if (levels.ContainsKey(campaign))
		{
			this.PlaceFriend(friend, CampaignLevelIndex.GetNextLevelConfig(campaign, levels[campaign].lastLevel));
		}
	}

	private void PlaceFriend(FriendInfo friend, CampaignLevelIndex level)
	{
		LevelButtonNew button = this.GetLevelButton(level, 0);
		if (button != null)
		{
			button.AddFriend(GamePrefabs.instance.friendButton, friend, false, friend == Friends.GetMyInfo());
		}
	}

	private void OnDestroy()
	{
		if (WorldMapLogic.instance == this)
		{
			WorldMapLogic.instance = null;
		}
	}

	/// <summary>
	/// The map's buttons, inactive ones included, are gathered once on first use.
	/// </summary>
	public LevelButtonNew GetLevelButton(CampaignLevelIndex campaignLevelIndex, int subIndex)
	{
		if (this.levelButtons == null)
		{
			this.levelButtons = new List<LevelButtonNew>(base.GetComponentsInChildren<LevelButtonNew>(true));
		}
		return LevelButtonNew.FindButtonByClosestIndex(campaignLevelIndex, subIndex, this.levelButtons);
	}

	/// <summary>
	/// The highest campaign with a completed level, or None.
	/// </summary>
	public static Campaign GetMaxCampaignFromListWithLevels(DictionaryFixed<Campaign, CampaignInfo> levels)
	{
		Campaign max = Campaign.None;
		foreach (KeyValuePair<Campaign, CampaignInfo> campaign in levels)
		{
			if (campaign.Value != null && campaign.Value.lastLevel > 0 && max < campaign.Key)
			{
				max = campaign.Key;
			}
		}
		return max;
	}
}
