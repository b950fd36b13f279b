/*
 * Wraps a payment service with Google Play Games sign-in, leaderboards and score publishing. Init
 * starts the leaderboard service once, and its callback picks one of two paths. On success it
 * stores the user id in uid, starts the server auth coroutine and saves the login to PlayerPrefs.
 * On failure it puts the base class's paymentService back as The.paymentService and destroys this
 * component. GetAuthRequest and GetClientIdToDisplay read uid, so they carry an id only after a
 * successful sign-in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SocialPlatforms;

class GooglePlus : ProxyPaymentService
{
    /// <summary>
    /// Set when the init callback runs, whatever its result, so later Init calls do not start
    /// sign-in again.
    /// </summary>
    protected bool SocialPlatformActivated;
    /// <summary>
    /// Set true only in AuthorizationSuccess.
    /// </summary>
    protected bool SocialPlaltformAuthenticated;
    public Progress localProgress;
    public string localHash;

    /// <summary>
    /// Google Play user id, assigned in AuthorizationSuccess and null before that.
    /// </summary>
    private string uid;

    /// <summary>
    /// Keys are upper-case names built by GetLeaderboardName, such as "LEAD_FOREST2".
    /// </summary>
    public static Dictionary<string, string> leaderboardsMap = new Dictionary<string, string>();

    public override float GetAuthTimeout()
    {
        return 30.0f;
    }

    /// <summary>
    /// Left empty because authorization here is driven by Init's callback instead.
    /// </summary>
    public override void Auth(string userID)
    {
    }

    public override AuthRequest GetAuthRequest()
    {
        return new DeviceAuthRequest(uid, "ANDROID");
    }

    public override string GetClientIdToDisplay()
    {
        return uid;
    }

    /// <summary>
    /// The base initialization runs first. Sign-in then starts only if no earlier callback has set
    /// SocialPlatformActivated, and the callback's bool chooses success or failure.
    /// </summary>
    public override void Init(string userid)
    {
        base.Init(userid);
        if (!SocialPlatformActivated)
        {
            LeaderboardAchievementService.Init(result =>
            {
                SocialPlatformActivated = true;
                Debug.Log("Google play platform activated with result: " + result);
                OnCallback(result);
            });
        }
    }

    private void OnCallback(bool success)
    {
        if (success)
        {
            AuthorizationSuccess();
        }
        else
        {
            AuthorizationFailed();
        }
    }

    /// <summary>
    /// Falls back by making the base class's paymentService global again, destroying this component
    /// and refreshing the login buttons. When reached from OnCallback, details stays empty.
    /// </summary>
    private void AuthorizationFailed(string details = "")
    {
        Debug.Log("Google play platform authentication failed with error: " + details);

        The.paymentService = paymentService;
        Destroy(this);
        IntegrationCallbacks.SyncAllLoginButtons();
    }

    /// <summary>
    /// uid must be assigned before GetAuthRequest, which reads it. After the auth coroutine starts,
    /// the login is saved under "auth_info" so HasBeenLoggedIn returns true from then on.
    /// </summary>
    private void AuthorizationSuccess()
    {
        var userId = Social.localUser.id;
        Debug.Log("Google play platform authenticated, user: " + userId);
        SocialPlaltformAuthenticated = true;

        uid = userId;
        AuthRequest request = GetAuthRequest();

        StartCoroutine(RequestAuthCoroutine(request));

        var authInfo = new AuthorizationInfo(userId, "GOOGLE");
        SetAuthorizationInfo(authInfo.Serialize());
    }

    public override bool EnabledLeaderboards()
    {
        return true;
    }

    public override bool AutoShare()
    {
        return true;
    }

    public override bool CanShare()
    {
        return false;
    }

    public override void InviteFriends()
    {
        Debug.Log("Inviting friends:" + GetPartnerName());
        base.InviteFriends();
    }

    public override void ReportCampaignCompleted(Campaign campaign)
    {
        base.ReportCampaignCompleted(campaign);
    }

    public override void NotifyWhenLivesFull(bool onlyWhenEmpty)
    {
        base.NotifyWhenLivesFull(onlyWhenEmpty);
    }

    /// <summary>
    /// Writes auth info only when none is stored yet, so an existing "auth_info" entry is kept.
    /// </summary>
    public override void OnAuthorized()
    {
        base.OnAuthorized();

        if (!HasBeenLoggedIn())
        {
            var authInfo = new AuthorizationInfo(uid, "GOOGLE");
            SetAuthorizationInfo(authInfo.Serialize());
        }
    }

    /// <summary>
    /// Opens the Play Games UI directly, using the id the leaderboard service resolves for the
    /// campaign name and level index.
    /// </summary>
    public override void ShowLeaderboard(Campaign campaign, int levelIndex)
    {
        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(LeaderboardAchievementService.instance.GetLeaderboardId(campaign.ToString(), levelIndex));
    }

    /// <summary>
    /// Returns without ever invoking scoreCallback.
    /// </summary>
    public override void FetchFriendScores(string uid, Campaign campaign, int levelIndex, Action<FriendScores> scoreCallback)
    {
    }

    /// <summary>
    /// Only Win publishes, using the current score and the current level. The listed bonus, unlock,
    /// upgrade and level-up types do nothing, and any other type throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public override void CallStreamPublish(ShareObject shareObject, bool automatic)
    {
        switch (shareObject.type)
        {
            case ShareActionTypes.BonusDaily:
                break;
            case ShareActionTypes.BonusReferral:
                break;
            case ShareActionTypes.BonusPerDay:
                break;
            case ShareActionTypes.BonusOneTime:
                break;
            case ShareActionTypes.BonusVip:
                break;
            case ShareActionTypes.CollectArtifact:
                break;
            case ShareActionTypes.UnlockMonster:
                break;
            case ShareActionTypes.UnlockSpell:
                break;
            case ShareActionTypes.UnlockBuilding:
                break;
            case ShareActionTypes.UpgradeMonster:
                break;
            case ShareActionTypes.UpgradeSpell:
                break;
            case ShareActionTypes.UpgradeBuilding:
                break;
            case ShareActionTypes.LevelUp:
                break;
            case ShareActionTypes.Win:
                var score = ProgressLogic.GetCurrentScore();
                LeaderboardAchievementService.PublishScore(The.level.Campaign.ToString(), The.level.Index, score);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Index 2 with campaign "forest" gives the key "LEAD_FOREST2". The method returns the mapped
    /// id when present; otherwise it returns the key itself, so callers still get a non-null name.
    /// </summary>
    public static string GetLeaderboardName(int index, string campaign)
    {
        var key = "LEAD_" + campaign.ToUpper() + index;
        string v;
        if (leaderboardsMap.TryGetValue(key.ToUpper(), out v))
        {
            Debug.Log("Leaderboard " + key + " found:" + v);
            return v;
        }
        Debug.Log("Leaderboard for campaign '" + campaign + "' not found");
        return key;
    }

    /// <summary>
    /// Save is called right away, so the login is written to storage without waiting for Unity's
    /// own save.
    /// </summary>
    protected void SetAuthorizationInfo(string data)
    {
        PlayerPrefs.SetString("auth_info", data);
        PlayerPrefs.Save();
    }

    protected string GetAuthorizationInfo()
    {
        return PlayerPrefs.GetString("auth_info");
    }

    /// <summary>
    /// GetString yields "" for a missing key, so an absent entry counts as never logged in.
    /// </summary>
    protected bool HasBeenLoggedIn()
    {
        return !string.IsNullOrEmpty(GetAuthorizationInfo());
    }

    public override bool CanLoginWithFacebook()
    {
        return false;
    }

    public override bool CanLoginWithOk()
    {
        return false;
    }

    public override bool CanLoginWithGoogle()
    {
        return false;
    }
}
