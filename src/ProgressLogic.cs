/*
 * Reads and updates the player's saved progress in The.progress: per-campaign unlock state,
 * per-level best scores, stars, bought stars, gold and artifacts. Campaign progress objects are
 * created the first time they are asked for, so even read-only queries can add entries to
 * The.progress.ProgressByCampaign. Campaign unlock follows a chain: GetCampaignUnlockState needs
 * every required campaign completed and then asks IsCampaignAvailable. That in turn looks at
 * completed or started levels, then at the campaign's level requirements. Levels and stars are
 * then judged against each campaign's maxUnlockedLevelIndex and each level's best score.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;



public static class ProgressLogic 
{
	internal static HashSet<LevelConfig> gotStar1 = new HashSet<LevelConfig>();
	internal static HashSet<LevelConfig> gotStar2 = new HashSet<LevelConfig>();
	internal static HashSet<LevelConfig> gotStar3 = new HashSet<LevelConfig>();
	internal static HashSet<LevelConfig> gotStar4 = new HashSet<LevelConfig>();

	/// <summary>
	/// Purchased stars that AssignStars could not place on completed levels, kept per campaign.
	/// </summary>
	static Dictionary<Campaign,int> StarsBought = new Dictionary<Campaign, int> ();
	/// <summary>
	/// Gold is kept per campaign and summed by GetCurrentGold; the None entry starts at 0 so the
	/// sum is defined before any gold is added.
	/// </summary>
	static Dictionary<Campaign,int> Gold = new Dictionary<Campaign, int>{{Campaign.None , 0}};

	/// <summary>
	/// Picks the unlocked campaign with the greatest Campaign value, so the enum order decides
	/// which one is "max"; returns None when no progress is loaded or nothing is unlocked.
	/// </summary>
	public static Campaign GetMaxUnlockedCampaign ()
	{
		if (The.progress == null) {
			Debug.Log("No progress");
			return Campaign.None;
		}

		Campaign currentMax = Campaign.None;
		foreach (Campaign campaign in CampaignSetup.Campaigns.Keys) {			
			if (IsCampaignUnlocked (campaign) && currentMax < campaign) {
				currentMax = campaign;
			}
		}
		return currentMax;
	}

	/// <summary>
	/// Same scan as GetMaxUnlockedCampaign but ignores unlock state, giving the greatest configured
	/// campaign.
	/// </summary>
	public static Campaign GetLastCampaign ()
	{
		if (The.progress == null) {
			return Campaign.None;
		}
		
		Campaign currentMax = Campaign.None;
		foreach (Campaign campaign in CampaignSetup.Campaigns.Keys) {			
			if (currentMax < campaign) {
				currentMax = campaign;
			}
		}
		return currentMax;
	}

	
	/// <summary>
	/// Looks up a friend's score for one level from their server response; a missing level or a
	/// null config gives 0.
	/// </summary>
	public static int GetScore (FriendInfo thisFriendInfo, LevelConfig levelConfig)
	{
		if (levelConfig == null)
			return 0;

		Campaign campaign = levelConfig.Campaign;
		int levelIndex = levelConfig.Index;
		DictionaryFixed<int, int> score = ProgressLogic.GetScoreList (thisFriendInfo, campaign);
		if (!score.ContainsKey (levelIndex))		
			return 0;

        return score[levelIndex];
    }
	
	/// <summary>
	/// Any missing link in the friend's response chain yields a new empty map, so callers can use
	/// ContainsKey without null checks.
	/// </summary>
	public static DictionaryFixed<int, int> GetScoreList (FriendInfo thisFriendInfo, Campaign currentCampaign)
	{
		if (thisFriendInfo.friendInfoResponse == null || 
			thisFriendInfo.friendInfoResponse.campaigns == null || 
			thisFriendInfo.friendInfoResponse.campaigns.levels == null ||
			! thisFriendInfo.friendInfoResponse.campaigns.levels.ContainsKey (currentCampaign) ||
			thisFriendInfo.friendInfoResponse.campaigns.levels [currentCampaign].levelScores == null)
			return new DictionaryFixed<int, int> ();

		return thisFriendInfo.friendInfoResponse.campaigns.levels [currentCampaign].levelScores;
	}
	
	public static long GetCurrentScore ()
	{
		return The.gameLogic.score.GetValue();
	}

	public static long GetLeaderboardScore ()
	{
		return The.gameLogic.GetLeaderboardScores();
	}
	/// <summary>
	/// Keeps overwriting lastLevel, so it returns the last unlocked, uncompleted level in Levels
	/// order within the max unlocked campaign, or null when every unlocked level there has a score.
	/// </summary>
	public static LevelConfig GetNextUnlockedLevel()
	{
		LevelConfig lastLevel = null;
        Campaign maxCampaign = GetMaxUnlockedCampaign();
        foreach (LevelConfig level in CampaignConfig.GetCampaign(maxCampaign).Levels)
		{
            if (IsLevelUnlocked(level) && !IsLevelCompleted(level))
            {

                lastLevel = level;
            }
        }

        return lastLevel;
	}

	/// <summary>
	/// A completed campaign points at its last level (LevelCount). A campaign with
	/// maxUnlockedLevelIndex 0 points at level 1. Otherwise it points at maxUnlockedLevelIndex; for
	/// example, after level 4 is completed that is 5.
	/// </summary>
	public static CampaignLevelIndex GetMaxUnlockedLevelAndCampaign()
	{
		Campaign maxCampaign = GetMaxUnlockedCampaign();
		int levelCount = GetCampaignProgress(maxCampaign).maxUnlockedLevelIndex;
		if (IsCampaignCompleted(maxCampaign))
		{
			return CampaignLevelIndex.ConstructValidLevelIndex(maxCampaign,
			                                                   CampaignConfig.GetCampaign(maxCampaign).LevelCount);
		}

		if (levelCount == 0)
		{
			return CampaignLevelIndex.ConstructValidLevelIndex(maxCampaign, 1);

		}

		return CampaignLevelIndex.ConstructValidLevelIndex(maxCampaign, levelCount);
	}
	
	/// <summary>
	/// Returns the first level that IsLevelCurrent accepts, walking campaigns in the enumeration
	/// order of CampaignSetup.Campaigns; total only counts levels passed for the log line.
	/// </summary>
	public static CampaignLevelIndex GetCurrentLevelAndCampaign()
	{
		int total = 0;
        foreach (Campaign campaign in CampaignSetup.Campaigns.Keys)
        {
            foreach (LevelConfig level in CampaignConfig.GetCampaign(campaign).Levels)
            {
                if (IsLevelCurrent(level))
				{
					return CampaignLevelIndex.ConstructValidLevelIndex(level.Campaign,level.Index);
				}

				total++;
            }
        }
		
		Debug.Log("GetNextLevelAndCampaign:" + total);

		// No level counted as current, so fall back to the highest unlocked position.
		return GetMaxUnlockedLevelAndCampaign();
	}

	/// <summary>
	/// Finds the first level in an unlocked campaign with fewer than 3 stars, in enumeration order;
	/// returns null when every such level has 3 or more stars.
	/// </summary>
	public static CampaignLevelIndex GetMinIncompleteUnlockedLevelAndCampaign()
	{
		int total = 0;
		foreach (Campaign campaign in CampaignSetup.Campaigns.Keys)
		{
			if (!IsCampaignUnlocked(campaign)) continue;

			foreach (LevelConfig level in CampaignConfig.GetCampaign(campaign).Levels)
			{

				if (GetStars(level) < 3)
				{
					Debug.Log("Min incomplete found:" + total);

					return CampaignLevelIndex.ConstructValidLevelIndex(level.Campaign, level.Index);
				}
				
				total++;
			}
		}
		
		Debug.Log("Min incomplete not found:" + total);

		return null;
	}

	/// <summary>
	/// The game counts as completed once the campaign with the greatest Campaign value is
	/// completed.
	/// </summary>
	public static bool IsGameCompleted()
	{
		return IsCampaignCompleted(GetLastCampaign());
	}

	/// <summary>
	/// Best recorded score for a level, or 0 when there is no progress object or the level was
	/// never recorded.
	/// </summary>
	internal static int GetLevelScores(Campaign campaign, int levelIndex)
	{
		LevelProgress level;
		CampaignProgress campaignProgress = GetCampaignProgress (campaign);

        if (campaignProgress == null)
        {
            Debug.LogError("CampaignPogress - null");
            return 0;
        }

        if (campaignProgress.levelProgress.TryGetValue(levelIndex, out level))
			return level.MaxScores;

		return 0;
	}
	
	internal static int GetStars(LevelConfig level)
	{
		return GetStars(level, GetLevelScores(level.Campaign, level.Index));
	}
	
	/// <summary>
	/// Maps a score to 0..4 stars against the level's thresholds. Example with thresholds
	/// 100/200/300/400: 250 is below the third threshold, so it returns 2, and 400 or more returns
	/// 4.
	/// </summary>
	public static int GetStars(LevelConfig level, float levelScores)
	{
		if (levelScores < level.GetNeededScoreFor(1)) {
			return 0;
		}
		if (levelScores < level.GetNeededScoreFor(2)) {
			return 1;
		}
		if (levelScores < level.GetNeededScoreFor(3)) {
			return 2;
		}
		if (levelScores < level.GetNeededScoreFor(4)) {
			return 3;
		}		
		return 4;
		
	}

    /// <summary>
    /// Unlike GetLevelScores, a missing entry is created with score 0 and stored in the campaign's
    /// progress, so later lookups return the same object.
    /// </summary>
    public static LevelProgress GetLevelProgress(Campaign campaign, int index)
    {
		CampaignProgress campaignProgress = GetCampaignProgress(campaign);

        LevelProgress levelProgress;
        if (campaignProgress.levelProgress.TryGetValue(index, out levelProgress))
            return levelProgress;

        levelProgress = new LevelProgress(0);
        campaignProgress.levelProgress[index] = levelProgress;
        return levelProgress;
    }
	/// <summary>
	/// Returns null only when The.progress or its map is missing. Otherwise a missing campaign gets
	/// a new CampaignProgress added on the spot, so callers always receive a stored instance they
	/// can modify.
	/// </summary>
	public static CampaignProgress GetCampaignProgress(Campaign campaign)
	{
        if (The.progress == null)
        {
            Debug.LogError("The.progress = null");
            return null;
        } 

        if (The.progress.ProgressByCampaign == null)
        {
            Debug.LogError("The.progress.ProgressByCampaign = null");
            return null;
        }
		CampaignProgress campaignProgress;
		if (!The.progress.ProgressByCampaign.TryGetValue(campaign, out campaignProgress))
		{
			campaignProgress = new CampaignProgress();
			The.progress.ProgressByCampaign.Add(campaign, campaignProgress);
		}

        return campaignProgress;
    }

	/// <summary>
	/// Order matters: the raw result is recorded and the currently loaded level (The.level) is
	/// unlocked before the server update and save, so both carry the new state.
	/// </summary>
	public static void SetLevelCompleted(Campaign campaign, int levelIndex, int scores)
	{
        Wealth.ReturnLife();
        SetLevelCompletedRaw(campaign, levelIndex, scores);
		LevelConfig levelConfig = The.level;
		Debug.Log("Complete level " + levelConfig.Name);
		
		CampaignProgress campaignProgress = GetCampaignProgress(levelConfig.Campaign);
		// This uses The.level rather than the campaign and levelIndex arguments, so it advances
		// whatever level is loaded.
		campaignProgress.maxUnlockedLevelIndex = Mathf.Max(campaignProgress.maxUnlockedLevelIndex, levelConfig.Index + 1);
		
		Server.UpdateLastLevel(levelConfig.Index, levelConfig.Campaign, true, scores);
		Saves.SaveProgressToServer ();
	}

    /// <summary>
    /// Records a result without lives, server or save side effects. Completing level N raises
    /// maxUnlockedLevelIndex to at least N + 1.
    /// </summary>
    public static void SetLevelCompletedRaw(Campaign campaign, int levelIndex, int scores)
    {
		CampaignProgress localCampaignProgress = GetCampaignProgress(campaign);
		localCampaignProgress.maxUnlockedLevelIndex = Mathf.Max(localCampaignProgress.maxUnlockedLevelIndex, levelIndex + 1);
        Debug.Log("Level completed:" + campaign + " #" + levelIndex +":" + scores);

        CampaignProgress campaignProgress = GetCampaignProgress(campaign);
        LevelProgress levelProgress;
        if (!campaignProgress.levelProgress.TryGetValue(levelIndex, out levelProgress))
        {
            // A first result is stored even when scores is 0; such an entry still does not count
            // as completed, since completion needs MaxScores above 0.
            levelProgress = new LevelProgress(scores);
            campaignProgress.levelProgress[levelIndex] = levelProgress;
        }
        else
        {
            // Only the best score is kept: an existing 500 stays 500 when a later run scores 300.
            levelProgress.MaxScores = Mathf.Max(levelProgress.MaxScores, scores);
        }
    }



	/// <summary>
	/// Counts every stored level entry with a positive best score, across all campaigns in the
	/// given progress, whether or not the campaign is configured.
	/// </summary>
	public static int GetTotalCompletedLevelsCount(Progress progress)
	{
		int total = 0;

        if (progress == null)
        {
            Debug.LogError("Progress is null while: GetTotalCompletedLevelsCount");
            return 0;
        }
		foreach (KeyValuePair<Campaign, CampaignProgress> campaignProgress in progress.ProgressByCampaign)
		{
			foreach (KeyValuePair<int, LevelProgress> levelProgress in campaignProgress.Value.levelProgress)
			{
				if (IsCompleted(levelProgress.Value))
				{
					total++;
				}
			}
		}
		return total;
	}
	
	public static bool IsLevelCompleted(LevelConfig level)
	{
		if (level == null) {
			Debug.LogError("Trying to get completed state for null level!");
			return false;
		}
		
		LevelProgress levelProgress;
		CampaignProgress campaignProgress = GetCampaignProgress(level.Campaign);
		if (campaignProgress.levelProgress.TryGetValue(level.Index, out levelProgress))
		{
			return IsCompleted(levelProgress);
		}
		
		return false;
	}
	
	public static bool IsLevelStarted(LevelConfig level)
	{
		
		if (level == null) {
			Debug.LogError("Trying to get started state for null level!");
			return false;
		}
		
		LevelProgress levelProgress;
		CampaignProgress campaignProgress = GetCampaignProgress(level.Campaign);
		if (campaignProgress.levelProgress.TryGetValue(level.Index, out levelProgress))
		{
			return IsStarted(levelProgress);
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns false for a completed campaign, and true when this level's index equals
	/// maxUnlockedLevelIndex. A locked campaign's level 1 is current only if the block is its level
	/// requirements. An unlocked campaign's level 1 is current only before anything in it has been
	/// unlocked.
	/// </summary>
	public static bool IsLevelCurrent(LevelConfig level)
	{
		
		if (level == null) {
			Debug.LogError("Trying to get current state for null level!");
			return false;
		}

        if (IsCampaignCompleted(level.Campaign)) return false;

        if (GetCampaignProgress(level.Campaign).maxUnlockedLevelIndex == level.Index)
		{
			return true;	
		}
        else
        {
            if (!IsCampaignUnlocked(level.Campaign)) {

                if (level.Index == 1 && (IsCampaignRequirementsNotMet (level.Campaign)))
                {
                    return true;
                }

				

				return false;
			} else {
				return (GetCampaignProgress (level.Campaign).maxUnlockedLevelIndex == 0) && (level.Index == 1);
			}
        }
		
        


    }
	
	public static bool IsLevelUnlocked(LevelConfig level)
	{
		return GetLevelUnlockState(level) == UnlockState.Unlocked;
	}
	
	/// <summary>
	/// A level is unlocked once maxUnlockedLevelIndex reaches its index. A later level below that
	/// point is Locked. Level 1 takes on the campaign's own state, which can be RequirementsNotMet.
	/// </summary>
	public static UnlockState GetLevelUnlockState(LevelConfig level)
	{
		if (level == null) {
			Debug.LogError("Trying to get unlocked state for null level!");
			return UnlockState.Locked;
		}
		if (GetCampaignProgress(level.Campaign).maxUnlockedLevelIndex >= level.Index)
		{
			return UnlockState.Unlocked;
		}

		if (level.Index != 1) {
			return UnlockState.Locked;
        }
		
		return GetCampaignUnlockState(level.Campaign);
	}
	
	public static bool IsCampaignRequirementsNotMet(Campaign campaign)
	{
		UnlockState unlockState = GetCampaignUnlockState(campaign);
        return unlockState == UnlockState.RequirementsNotMet;		
	}	
	
	public static bool IsCampaignUnlocked(Campaign campaign)
	{
		UnlockState unlockState = GetCampaignUnlockState(campaign);
		return unlockState == UnlockState.Unlocked;		
	}	
	
	/// <summary>
	/// Default-unlocked campaigns skip all checks. Otherwise every required campaign must be
	/// completed, which is trivially true for an empty list, before availability decides between
	/// Unlocked and RequirementsNotMet.
	/// </summary>
	public static UnlockState GetCampaignUnlockState(Campaign campaign)
	{
		CampaignConfig campaignConfig = CampaignConfig.GetCampaign(campaign);
		if (campaignConfig.IsUnlockedByDefault())
		{
			return UnlockState.Unlocked;
		}
		
        bool unlocked = true;

        foreach (Campaign requirement in campaignConfig.Requirements)
		{
						
            unlocked = unlocked && IsCampaignCompleted(requirement);
		}
        if(unlocked)
        {
					
			
					
			return IsCampaignAvailable(campaign);
        }
        else
        {
			return UnlockState.Locked;
        }
    }

    /// <summary>
    /// The last level is taken by position Levels[LevelCount - 1]. The campaign counts as done when
    /// maxUnlockedLevelIndex passes LevelCount or that last level has a score; for example, with
    /// LevelCount 10, Levels[9] is checked and a max index of 11 also counts.
    /// </summary>
    public static bool IsCampaignCompleted(Campaign campaign)
	{
		CampaignProgress maxProgress = GetCampaignProgress(campaign);
		CampaignConfig campaignConfig = CampaignConfig.GetCampaign(campaign);
		LevelConfig lastLevel = null;
		var lastLevelIndex = campaignConfig.LevelCount - 1;
		// Guards an empty campaign or a Levels list shorter than LevelCount; both are logged and
		// treated as not completed.
		if (lastLevelIndex >= 0 && campaignConfig.Levels.Count > lastLevelIndex)
		{
			lastLevel = campaignConfig.Levels[lastLevelIndex];
		}
		else
		{
			Debug.LogError("Last level not found for campaign:" + campaign + " " + lastLevelIndex + " & " + campaignConfig.LevelCount);
			return false;
		}
		return maxProgress.maxUnlockedLevelIndex > campaignConfig.LevelCount || IsLevelCompleted(lastLevel);
	}

    /// <summary>
    /// Returns true only when no level has been completed and the next level is null or has
    /// IndexTotal of at most 1. For example, 0 completed with IndexTotal 5 gives false, and 3
    /// completed always gives false.
    /// </summary>
    public static bool CanSkipMap(LevelConfig next)
    {
        if (The.progress == null)
            Debug.LogError("The.progress = null!");
        int completedTotal = ProgressLogic.GetTotalCompletedLevelsCount(The.progress);
        if (next != null)
        {
            if (completedTotal == 0 && next.IndexTotal > 1)
            {
                return false;
            }
        }
        return completedTotal == 0;
    }


    /// <summary>
    /// Builds a snapshot holding only completed levels' best scores per campaign. lastLevel is the
    /// highest completed index, or 0 when none is completed. Campaigns without completed levels
    /// still get an entry with an empty score map.
    /// </summary>
    public static LevelsStatus GetAllLevelScores()
    {
        LevelsStatus ls = new LevelsStatus()
        {
            levels = new DictionaryFixed<Campaign, CampaignInfo>()
        };

        foreach (KeyValuePair<Campaign, CampaignProgress> campaignProgress in The.progress.ProgressByCampaign)
        {
            Campaign campaign = campaignProgress.Key;
            CampaignProgress cp = campaignProgress.Value;
            if (cp != null)
            {
                CampaignInfo ci = new CampaignInfo()
                    {
                        levelScores = new DictionaryFixed<int, int>()
                    }
                ;
                int maxIndex = 0;
                foreach (KeyValuePair<int, LevelProgress> levelProgress in cp.levelProgress)
                {
                    LevelProgress lp = levelProgress.Value;
                    int index = levelProgress.Key;
                    if (lp != null)
                    {
                        if (IsCompleted(lp))
                        {
                            maxIndex = Math.Max(maxIndex, index);
                            ci.levelScores.Add(index, lp.MaxScores);
                        }
                    }
                }
                ci.lastLevel = maxIndex;
                ls.levels.Add(campaign, ci);
            }
        }

        return ls;
    }
    /// <summary>
    /// A level counts as completed only when its best score is positive.
    /// </summary>
    private static bool IsCompleted(LevelProgress level)
	{
		return level.MaxScores > 0;
    }	
	
	/// <summary>
	/// A level counts as started when it has a score or at least one recorded failure.
	/// </summary>
	private static bool IsStarted(LevelProgress level)
	{
		return level.MaxScores > 0 || level.TimesFailed > 0;
	}
	
	/// <summary>
	/// Sums earned stars over every configured campaign, skipping null configs, level lists and
	/// levels.
	/// </summary>
	public static int GetTotalStars()
	{
		var totalSum = 0;
		foreach (KeyValuePair<Campaign, CampaignConfig> campaign in CampaignSetup.Campaigns)
		{
			CampaignConfig config = campaign.Value;
            if (config == null ||
                config.Levels == null)
                continue;

            foreach (LevelConfig l in config.Levels)
            {
                if (l != null)
                    totalSum += GetStars(l);
            }
		}
		
		return totalSum;
	}

	public static int GetStarsInCampaign(Campaign campaign)
	{
		var totalSum = 0;
		foreach (LevelConfig l in CampaignConfig.GetCampaign(campaign).Levels)
		{
			if (l != null)
				totalSum += GetStars (l);
		}

		return totalSum;
	}

	/// <summary>
	/// Counts 3 for each non-null level configured in the campaign.
	/// </summary>
	public static int GetTotalStarsInCampaign(Campaign campaign)
	{
		var totalSum = 0;
		foreach (LevelConfig l in CampaignConfig.GetCampaign(campaign).Levels)
		{
			if (l != null)
				totalSum += 3;
		}
		
		return totalSum;
	}

	/// <summary>
	/// Multiplies the whole Levels count, nulls included, by 3; a missing or empty config logs an
	/// error and gives 0.
	/// </summary>
	public static int GetMaxStarsInCampaign(Campaign campaign)
	{
		CampaignConfig campaignConfig = CampaignConfig.GetCampaign(campaign);

		if (campaignConfig == null) {
			Debug.LogError ("campaignConfig: null");
			return 0;
		}
		if (campaignConfig.Levels == null) {
			Debug.LogError ("campaignConfig.Levels: null");
			return 0;
		}
		if (campaignConfig.Levels.Count == 0) {
			Debug.LogError ("campaignConfig.Levels: 0");
			return 0;
		}

		return campaignConfig.Levels.Count * 3;
	}

    /// <summary>
    /// Re-applies the banked stars of the max unlocked campaign; the dictionary indexer needs an
    /// existing entry for that campaign.
    /// </summary>
    private static void AssignBoughtStars()
    {
        StarsBought[ProgressLogic.GetMaxUnlockedCampaign()] = AssignStars(StarsBought[ProgressLogic.GetMaxUnlockedCampaign()]);
    }

    /// <summary>
    /// Stars that fit are written onto completed levels first; only the remainder is banked for the
    /// max unlocked campaign, then the star and campaign listeners are refreshed.
    /// </summary>
    public static void AssignBoughtStars(int amount )
    {
        int left = AssignStars(amount);

        Campaign campaign = GetMaxUnlockedCampaign();
        if (!StarsBought.ContainsKey(campaign))
        {
            StarsBought.Add(campaign, 0);
            Debug.Log("Stars bought not found for campaign:" + campaign);
        }
        StarsBought[campaign] += left;

        GuiBase.UpdateResourceListeners(ResourceType.Star, "AssignBoughtStars");
        GuiBase.UpdateResourceListeners(ResourceType.Campaigns, "AssignBoughtStarsToCampaign");
    }

    /// <summary>
    /// Walks the max unlocked campaign's completed levels in order, offering up to 2 stars each and
    /// deducting 2 per level. For example, 5 gives A 2 (3 left), B 2 (1 left) and C 1 (-1, so the
    /// loop stops), and the return is clamped to 0.
    /// </summary>
    private static int AssignStars(int amount)
    {
        Campaign campaign = GetMaxUnlockedCampaign();
        foreach (LevelConfig level in CampaignConfig.GetCampaign(campaign).Levels)
        {
            if (amount <= 0)
                break;

            if (!IsLevelCompleted(level))
                continue;

            IncreaseStarsCount(level, Math.Min(amount, 2));
            amount -= 2;
        }
        return Mathf.Max(0, amount);
    }

    /// <summary>
    /// Raises the best score to the threshold for min(3, current stars + amount). One star plus 2
    /// targets the 3-star score, and Max never lowers an existing higher score.
    /// </summary>
    private static void IncreaseStarsCount(LevelConfig level, int leftAmount)
    {
        if (!IsLevelCompleted(level)) return;
        LevelProgress levelProgress = GetLevelProgress(level.Campaign, level.Index);
        levelProgress.MaxScores = Mathf.Max(levelProgress.MaxScores, level.GetNeededScoreFor(Mathf.Min(3, GetStars(level) + leftAmount)));
    }

    /// <summary>
    /// Gold is credited under the campaign that is max unlocked at that moment, then gold listeners
    /// are notified.
    /// </summary>
    public static void AddGold(int amount)
    {
        Campaign campaign = ProgressLogic.GetMaxUnlockedCampaign();
        if (!Gold.ContainsKey(campaign))
            Gold.Add(campaign, 0);
        Gold[campaign] += amount;

        GuiBase.UpdateResourceListeners(ResourceType.Gold, "Add gold!");

    }

    public static int GetCurrentGold()
    {
        int gold = 0;
        foreach(KeyValuePair<Campaign,int> g in Gold)
        {
            gold += g.Value;
        }
        return gold;
    }
    /// <summary>
    /// None is always available. A campaign with any completed or started level stays Unlocked.
    /// Only an untouched campaign is checked against its level requirements, and failing them gives
    /// RequirementsNotMet.
    /// </summary>
    private static UnlockState IsCampaignAvailable(Campaign campaign)
    {

        if (campaign == Campaign.None)
        {
            Debug.Log("'None' campaign is available");
            return UnlockState.Unlocked;
        }

        if (ProgressLogic.GetCompletedLevelsCount(campaign) > 0)
        {
            return UnlockState.Unlocked;
        }

        if (ProgressLogic.IsCampaignStarted(campaign))
        {
            return UnlockState.Unlocked;
        }

        if (CampaignConfig.GetCampaign(campaign).levelRequirements.Fits(campaign))
        {
            return UnlockState.Unlocked;
        }

        return UnlockState.RequirementsNotMet;
    }

    public static int GetCompletedLevelsCount(Campaign campaign)
    {

        int completedLevelsCount = 0;
        foreach (LevelConfig l in CampaignConfig.GetCampaign(campaign).Levels)
        {
            if (IsLevelCompleted(l))
            {
                completedLevelsCount++;
            }
        }

        return completedLevelsCount;
    }

    static bool IsCampaignStarted(Campaign campaign)
    {
        foreach (LevelConfig l in CampaignConfig.GetCampaign(campaign).Levels)
        {
            if (IsLevelStarted(l))
                return true;
        }

        return false;
    }

	/// <summary>
	/// Linear scan over the saved artifacts for any one of the given kind.
	/// </summary>
	public static bool HasArtifact(ArtifactKind artifactKind)
	{
		foreach (KeyValuePair<int, Artifact> artifact in The.progress.Artifacts)
		{
			if (artifact.Value.ArtifactKind == artifactKind)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// The serial, and the dictionary key, is the current artifact count; the progress is saved
	/// locally right after.
	/// </summary>
	public static void AddArtifact(ArtifactKind artifactKind)
	{
		int serial = The.progress.Artifacts.Count;
		Artifact newArtifact = new Artifact(artifactKind, 1, serial);
		The.progress.Artifacts.Add(newArtifact.Serial, newArtifact);
		Saves.SaveProgress();
	}

	/// <summary>
	/// Opens the world map popup for the highest unlocked campaign.
	/// </summary>
	public static void StartMaxCampaign()
	{
		var campaign = ProgressLogic.GetMaxUnlockedCampaign();
		StartCampaign(campaign);
	}

    public static void StartCampaign(Campaign campaign)
    {
		WorldMapPopup.ShowPopup(campaign, null);
    }
}
