/*
 * Runs purchases on Android and routes authorization and leaderboards through
 * LeaderboardAchievementService. Auth marks authorization ready at once. Leaderboard checks and
 * display go through that service. A win publishes the leaderboard score for the current level.
 * When the social layer reports success, the signed-in user's id is cached and used to build a
 * device auth request. That request exists only while auth is enabled and the player is
 * authenticated.
 */
using UnityEngine;

public class AndroidPlayStore : UnibillPurchaseService 
{
    private string userId;

    /// <summary>
    /// Completes authorization without a platform round trip. It marks Auth ready, lets Integration
    /// know saving may proceed, then runs the shared post-authorization step. The userID argument
    /// is ignored.
    /// </summary>
    public override void Auth(string userID)
    {
        Debug.Log("AndroidPlayStore auth");
        global::Auth.SetReady();
        Integration.OnAuthorizationSuccessSaveReady();
        OnAuthorized();
    }

    public override bool EnabledLeaderboards()
    {
        return LeaderboardAchievementService.IsAuthenticated();
    }

    public override void ShowLeaderboard(Campaign campaign, int levelIndex)
    {
        LeaderboardAchievementService.ShowLeaderboard(LeaderboardAchievementService.instance.GetLeaderboardId(campaign.ToString(), levelIndex));
    }

    /// <summary>
    /// Only ShareActionTypes.Win acts here; every other type leaves the switch with no effect.
    /// </summary>
    public override void CallStreamPublish(ShareObject shareObject, bool automatic)
    {
        switch (shareObject.type)
        {
            case ShareActionTypes.Win:
                var score = ProgressLogic.GetLeaderboardScore();
                LeaderboardAchievementService.PublishScore(The.level.Campaign.ToString(), The.level.Index, score);
                break;
        }
    }

    public override bool CanLoginWithGoogle()
    {
        return false;
    }

    /// <summary>
    /// userId is cached before GetAuthRequest runs because that method reads it. On failure, only
    /// Auth.SetReady is called and no request is sent.
    /// </summary>
    private void OnSocialReady(bool success)
    {
        if (success)
        {
            userId = LeaderboardAchievementService.GetUserId();
            StartCoroutine(RequestAuthCoroutine(GetAuthRequest()));
        }
        else
        {
            global::Auth.SetReady();
        }
    }

    /// <summary>
    /// Returns null when auth is disabled or the player is not signed in. Otherwise it pairs the
    /// cached userId with the "ANDROID" platform tag.
    /// </summary>
    public override AuthRequest GetAuthRequest()
    {
        if (!global::Auth.IsAuthEnabled())
            return null;

        if (!LeaderboardAchievementService.IsAuthenticated())
            return null;
        
        return new DeviceAuthRequest(userId, "ANDROID");
    }
}
