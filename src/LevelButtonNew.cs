/*
 * Map level buttons that find each other by campaign, level and sub-level, and that gather
 * friends' face buttons on the level each friend has reached. Static dictionaries keyed by friend
 * uid record each friend's face button and the level button that currently holds it, so AddFriend
 * can move an existing face from one level to another instead of creating a second one. Each
 * button also keeps its own dictionaries of friends and faces, which RepositionAllButtons lays out
 * in rows of two, either tweened or placed at once. ClearFriendsOnMap empties only the static
 * maps, not the per-button ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelButtonNew : MonoBehaviour
{
	public int levelIndex;
	public Campaign campaign;
	public int subLevelIndex;
	public GameObject textureOnCompleted;
	public GameObject textureOnActive;
	public GameObject currentGameObject;
	internal LevelConfig currentLevel;

	/// <summary>
	/// Shared by all level buttons: friend uid to that friend's single face button on the map.
	/// </summary>
	private static DictionaryFixed<string, FriendButtonUnity> friendsOnLevelsButtons = new DictionaryFixed<string, FriendButtonUnity>();
	/// <summary>
	/// Shared: friend uid to the level button whose per-level dictionaries currently hold that
	/// friend.
	/// </summary>
	private static DictionaryFixed<string, LevelButtonNew> friendsOnLevels = new DictionaryFixed<string, LevelButtonNew>();
	private DictionaryFixed<string, FriendInfo> friendsOnThisLevel = new DictionaryFixed<string, FriendInfo>();
	private DictionaryFixed<string, FriendButtonUnity> friendButtonsOnThisLevel = new DictionaryFixed<string, FriendButtonUnity>();

    public void ResetLevelIndex()
    {
        SetLevelIndex(levelIndex);
    }

    /// <summary>
    /// Virtual, so derived buttons can override it; here it only logs.
    /// </summary>
    internal virtual void SetLevelIndex(int index)
    {
        Debug.Log("Setting level index for button"+index);
    }

	internal enum LevelSprite
	{
		LevelMapDone,
		LevelMapCurrent,
		LevelMapLocked,
		LevelMapRequirements,
		Hidden
	}

	internal void SetCampaignAndLevelIndex(Campaign campaign, int levelIndex, int subLevelIndex)
	{
		// The fields are stored before SetLevelIndex runs, because FindButtonByClosestIndex
		// matches buttons on these fields.
		this.levelIndex = levelIndex;
		this.campaign = campaign;
		this.subLevelIndex = subLevelIndex;


		SetLevelIndex(levelIndex);

	}

	/// <summary>
	/// Example: level 5 sub-level 2 gives level 5 sub-level 1, while level 5 sub-level 0 gives
	/// sub-level 0 of the level that CampaignLevelIndex.GetPrevLevelIndex returns.
	/// </summary>
	internal LevelButtonNew GetPrevLevelButtonIndex()
	{
		if (subLevelIndex > 0)
		{
			return GetLevelButtonIndex(CampaignLevelIndex.ConstructCorrectLevelIndex(campaign, levelIndex), subLevelIndex - 1);
		}
		else
		{
			return GetLevelButtonIndex(CampaignLevelIndex.GetPrevLevelIndex(campaign, levelIndex), 0);
		}
	}

    private static LevelButtonNew GetLevelButtonIndex(CampaignLevelIndex campaignLevelIndex, int subIndex = 0)
    {
		// The WorldMapLogic lookup is used when an instance exists; otherwise every LevelButtonNew
		// in the scene is scanned.
		if (WorldMapLogic.GetInstance() != null)
		{
			return WorldMapLogic.GetInstance().GetLevelButton(campaignLevelIndex, subIndex);
		}
		var lb = FindObjectsOfType(typeof(LevelButtonNew)) as LevelButtonNew[];
		return FindButtonByClosestIndex(campaignLevelIndex, subIndex, new List<LevelButtonNew>(lb));
    }

    /// <summary>
    /// An exact sub-level match wins at once. For a positive subIndex, the fallback is the same
    /// level's button with the highest sub-level not above subIndex, so buttons with sub-levels 0,
    /// 1 and 3 asked for 2 give 1. For subIndex 0 only an exact match counts. A null or negative
    /// index, a negative subIndex, a null list or no match returns null.
    /// </summary>
    public static LevelButtonNew FindButtonByClosestIndex(CampaignLevelIndex campaignLevelIndex, int subIndex, List<LevelButtonNew> levelButtons)
    {

        if (campaignLevelIndex == null || campaignLevelIndex.levelIndex < 0)
        {
            return null;
        }

        if (subIndex < 0)
        {
            return null;
        }

        if (levelButtons != null)
        {
            LevelButtonNew levelButtonFound = null;
            foreach (LevelButtonNew button in levelButtons)
            {
                if (button == null)
                {
                    // Null entries are logged and skipped so the rest of the list is still
                    // searched.
                    Debug.LogError("Null levelbutton in list!");
                    continue;
                }

                if (button.levelIndex == campaignLevelIndex.levelIndex &&
                    button.campaign == campaignLevelIndex.campaign)
                {
                    if (button.subLevelIndex == subIndex)
                    {
                        levelButtonFound = button;
                        break;
                    }
                    else if (subIndex > 0 && button.subLevelIndex <= subIndex)
                    {
                        if (levelButtonFound == null)
                        {
                            levelButtonFound = button;
                        }
                        else if (levelButtonFound.subLevelIndex < button.subLevelIndex)
                        {
                            levelButtonFound = button;
                        }
                    }
                }
            }
            return levelButtonFound;
        }
        else
        {
			return null;
        }
    }

    /// <summary>
    /// friendInfo must not be null, since its uid is read directly.
    /// </summary>
    internal static FriendButtonUnity GetFriendButton(FriendInfo friendInfo)
    {
        if (friendsOnLevelsButtons.ContainsKey(friendInfo.uid))
        {
            return friendsOnLevelsButtons[friendInfo.uid];
        }
        return null;
    }

    internal static LevelButtonNew GetLevelButton(FriendInfo friendInfo)
    {

        if (LevelButtonNew.friendsOnLevels.ContainsKey(friendInfo.uid))
        {
            return friendsOnLevels[friendInfo.uid];
        }
        return null;
    }

    public static void ClearFriendsOnMap()
    {
        Debug.Log("ClearFriendsOnMap");
        friendsOnLevelsButtons.Clear();

        friendsOnLevels.Clear();
    }

    /// <summary>
    /// Adds a friend's face to this level, or refreshes it if the friend is already here, then
    /// starts tweening every face here to its slot.
    /// </summary>
    internal void AddFriend(FriendButtonUnity friendButtonPrefab, FriendInfo friendInfo, bool instant, bool thisIsMe)
    {

		if (friendButtonPrefab == null)
		{
			Debug.LogError("FriendButtonPrefab is null: "+friendInfo.GetName());
			return;
		}
        if (!friendsOnThisLevel.ContainsKey(friendInfo.uid))
        {
            FriendButtonUnity button = GetFriendButton(friendInfo);
            if (button == null)
            {
				// New faces are created as children of this button and start at the map's
				// faceScale at its origin until the layout moves them.
				button = NGUITools.AddChild(FriendsParent(), friendButtonPrefab.gameObject).GetComponent<FriendButtonUnity>();
                Debug.Log("Adding " + friendInfo.uid + ":" + button);
                friendsOnLevelsButtons.Add(friendInfo.uid, button);
                button.SetFriendInfo(friendInfo, MonsterKind.None, 48, 48);

				button.transform.localScale = Vector3.one*CampaignMapUnity.GetInstance().faceScale;
				button.transform.localPosition = Vector3.zero;
            }
            else
            {
				// Setting transform.parent keeps the world scale, so the local scale is saved
				// first and restored after reparenting.
				Vector3 scale = button.transform.localScale;
				LevelButtonNew lb = GetLevelButton(friendInfo);
                if (lb != this)
                {
                    // The face leaves the level that held it, and that level re-lays out its
                    // remaining faces with tweens.
                    lb.RemoveFriend(friendInfo, button);
                    lb.RepositionAllButtons(false);
                }
				button.transform.parent = FriendsParent().transform;
				button.transform.localScale = scale;
            }
            // The uid's entry is replaced, so friendsOnLevels always points at the button that
            // last took the friend.
            if (LevelButtonNew.friendsOnLevels.ContainsKey(friendInfo.uid))
            {
                LevelButtonNew.friendsOnLevels.Remove(friendInfo.uid);
            }
            LevelButtonNew.friendsOnLevels.Add(friendInfo.uid, this);

            friendsOnThisLevel.Add(friendInfo.uid, friendInfo);
            friendButtonsOnThisLevel.Add(friendInfo.uid, button);

            // With instant, faces snap into place here; the unconditional call below then tweens
            // toward the same targets.
            if (instant)
            {
				RepositionAllButtons(true);
            }
        }
        else
        {
            // The friend is already on this level, so only the face's data is refreshed.
            FriendButtonUnity button = GetFriendButton(friendInfo);

            if (button != null)
            {
                button.Sync(friendInfo);
            }
			else
			{
				Debug.LogError("Friend button not found for:"+friendInfo);
			}
        }

		RepositionAllButtons(false);
    }


    private GameObject FriendsParent()
    {
        return gameObject;
    }

    /// <summary>
    /// Scale is faceScale capped at 2/numFriends. Faces fill rows of two centred on the button,
    /// each further row higher by pairYoffset above faceOffset. Example: faceScale 1 with 4 friends
    /// gives scale 0.5, pairXOffset 0.6 and totalXOffset 0.3, so x is -0.3 or 0.3 and y is
    /// faceOffset or faceOffset + 0.65. An empty instantUid snaps every face when instant is set;
    /// otherwise only that uid snaps and the rest tween.
    /// </summary>
    internal void RepositionAllButtons(bool instant, string instantUid = "")
	{
		if (friendButtonsOnThisLevel != null)
		{
			if (friendButtonsOnThisLevel.Count > 0)
			{
				int i = 0;
				int numFriends = friendButtonsOnThisLevel.Count;

				float scaleFactor = System.Math.Min(CampaignMapUnity.GetInstance().faceScale, 2.0f/numFriends);
				
				float pairXOffset = 1.2f * scaleFactor;
				float pairYoffset = 1.3f * scaleFactor;
				float moveDown = CampaignMapUnity.GetInstance().faceOffset;
				
				// With one friend this is 0, so the single face sits centred.
				float totalXOffset = ((System.Math.Min(2, numFriends) - 1) * pairXOffset / 2.0f);
				
				foreach (KeyValuePair<string, FriendButtonUnity> f in friendButtonsOnThisLevel)
				{
					FriendButtonUnity friendButton = f.Value;
					float transitionTime = 0.5f;

					// The local player's own face moves over 3.5 s instead of 0.5 s.
					if (friendButton.friendInfo.uid == Friends.GetMyInfo().uid)
					{
						transitionTime = 3.5f;
					}

					float yOffset = (i / 2) * pairYoffset;
					int otherOffset = i % 2;
					
					Vector2 pos = new Vector2((pairXOffset * otherOffset) - totalXOffset, moveDown + yOffset);
					if (instant 
					    && ( friendButton.friendInfo.uid == instantUid || instantUid == String.Empty)
					    )
					{
						// Running tweens are turned off first so they don't overwrite the position
						// and scale set directly below.
						TweenPosition t = friendButton.GetComponent<TweenPosition>();
						if (t)
						{
							t.enabled = false;
						}
						TweenScale sca = friendButton.GetComponent<TweenScale>();
						if (sca)
						{
							sca.enabled = false;
						}
						
						friendButton.transform.localPosition = pos;
						friendButton.transform.localScale = scaleFactor*Vector3.one;
					}
					else
					{
						TweenPosition tween = TweenPosition.Begin(friendButton.gameObject, transitionTime, pos);
						tween.method = UITweener.Method.EaseOut; 
						TweenScale.Begin(friendButton.gameObject, 0.5f, scaleFactor*Vector3.one);
					}
					i++;
				}
			}
		}
	}

    /// <summary>
    /// Only this button's own dictionaries change; the static maps and the face object stay for
    /// AddFriend to update.
    /// </summary>
    private void RemoveFriend(FriendInfo friendInfo, FriendButtonUnity friendButton)
    {

        if (friendsOnThisLevel.ContainsKey(friendInfo.uid))
        {
            friendsOnThisLevel.Remove(friendInfo.uid);
            friendButtonsOnThisLevel.Remove(friendInfo.uid);
        }
    }
}
