/*
 * Builds a diagnostic text on click: one line per configured campaign with its unlock, completion
 * and requirement flags and star count, then totals, the friend count and list, and whether the
 * ruby unlocker artifact is held, shown in one popup. For each friend it also requests extra data,
 * and each callback opens its own popup describing that friend's response.
 */
using System.Collections.Generic;
using UnityEngine;

public class TechnicalHelpButton : SimpleButton
{
    void OnClick()
    {
      string text = string.Empty;
    foreach (KeyValuePair<Campaign,CampaignConfig> campaignWithConfig in CampaignSetup.Campaigns ) {   
        var campaign = campaignWithConfig.Key;
        // Prepending string.Empty turns the campaign into its string form; each entry reads like
        // "Name=UNlocked,Completed,Available,Stars=3" followed by CRLF.
        text += string.Empty+ campaign + "=";

        if (ProgressLogic.IsCampaignUnlocked(campaign))
        {
            text += "UNlocked,";
        }
        else
        {
            text += "locked,";
        }

        if (ProgressLogic.IsCampaignCompleted(campaign))
        {
            text += "Completed,";
        }
        else
        {
            text += "NotCompleted,";
        }

        if (ProgressLogic.IsCampaignRequirementsNotMet(campaign))
        {
            text += "NotMetRequirements,";
        }
        else
        {
            text += "Available,";
        }

        text += "Stars=" + ProgressLogic.GetStarsInCampaign(campaign);
        text += "\r\n";
    }

    text += "Stars total: " + ProgressLogic.GetTotalStars();
    text += "\r\n";
    text += "Total completed levels: " + ProgressLogic.GetTotalCompletedLevelsCount(The.progress);
    text += "\r\n";
    text += "Friends: " + Friends.GetFriendsCount();
    text += "\r\n";
    foreach (FriendInfo friend in Friends.GetFriends()) {
        text += friend.GetFullName() + "=" + friend.uid + ", ";
        // Each callback builds its own string t and popup; it does not add to text.
        friend.GetAdditionalData((FriendInfoResponse response, FriendInfo thisFriendInfo) =>
        {
            string t = string.Empty;
            t += thisFriendInfo.GetFullName() + "\r\n";
            if (response != null)
            {
                t += "Got friend info response! for " + thisFriendInfo.name + " uid: " + thisFriendInfo.uid + " " + response.campaigns;
                if (response.campaigns != null)
                {
                    t += "Got friend info response:" + response;
                    DictionaryFixed<Campaign, CampaignInfo> levels = response.campaigns.levels;
                    // WorldMapLogic picks one campaign from the friend's levels, and the
                    // ContainsKey check keeps the indexer from throwing if that campaign is not a
                    // key.
                    Campaign campaign = WorldMapLogic.GetMaxCampaignFromListWithLevels(levels);
                    if(levels.ContainsKey(campaign))
                    {
                        CampaignInfo campaignInfo = levels[campaign];
                        if (campaignInfo != null)
                        {
                            t += "campaignInfo = " + campaignInfo;
                            // Looks up the level after the friend's last level and appends its
                            // total index.
                            t += "next total index = " + CampaignLevelIndex.GetNextLevelConfig(campaign,campaignInfo.lastLevel).GetTotalIndex();
                        }
                        else
                        {
                            t += "campaignInfo = null";
                        }
                    }
                }
            }
            else
            {
                t += "response = null";
            }
            BigConfirmPopup.ShowPopup(t);
        }, false,true);
    }
    text += "\r\n";
    text += "Has unlocker: " + ProgressLogic.HasArtifact(ArtifactKind.UnlockerRuby);
    text += "\r\n";
    BigConfirmPopup.ShowPopup(text);
    }
}
