using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A partner's service on the persistent object: sign-in, server login, store purchases, sharing,
/// leaderboards and friends. The defaults do without a platform: no store, no friends, no shares.
/// </summary>
public abstract class AbstractPaymentService : MonoBehaviour
{
	public virtual void Init(string userid)
	{
	}

	/// <summary>
	/// Logs in at the game server with the service's auth request.
	/// </summary>
	public virtual void Auth(string userID)
	{
		base.StartCoroutine(this.RequestAuthCoroutine(this.GetAuthRequest()));
	}

	/// <summary>
	/// The device's login at the game server; null when server logins are off.
	/// </summary>
	public virtual AuthRequest GetAuthRequest()
	{
		if (!global::Auth.IsAuthEnabled())
		{
			return null;
		}
		return new DeviceAuthRequest(this.GetClientId(), Application.platform.ToString().ToUpper());
	}

	/// <summary>
	/// Sends the auth request (none when it is null) and waits for the answer up to
	/// GetAuthTimeout seconds. Auth is ready either way; an answer is kept in Auth.currentAuth and
	/// leads to OnAuthorizationSuccessSaveReady and OnAuthorized. A late answer is dropped.
	/// </summary>
	protected IEnumerator RequestAuthCoroutine(AuthRequest request)
	{
		if (request == null)
		{
			global::Auth.SetReady();
			yield break;
		}
		AuthResponse answer = null;
		bool answered = false;
		Server.SendPostRequest(request, delegate(WWWRequest www)
		{
			answer = WWWRequestEncoder.DecodeResponse<AuthResponse>(www, AuthResponse.Deserialize);
			answered = true;
		}, delegate(WWWRequest www)
		{
			answered = true;
		});
		float deadline = Time.realtimeSinceStartup + this.GetAuthTimeout();
		while (!answered && Time.realtimeSinceStartup < deadline)
		{
			yield return null;
		}
		global::Auth.SetReady();
		if (answer == null)
		{
			Debug.LogWarning("Auth at the game server failed or timed out");
			yield break;
		}
		global::Auth.currentAuth = answer;
		Integration.OnAuthorizationSuccessSaveReady();
		this.OnAuthorized();
	}

	/// <summary>
	/// Runs once the server login has answered: the save goes up to the server.
	/// </summary>
	public virtual void OnAuthorized()
	{
		Debug.Log("Authorized: " + this.GetPartnerName());
		Saves.SaveProgressToServer();
	}

	public virtual float GetAuthTimeout()
	{
		return 10f;
	}

	public virtual string GetClientId()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}

	public virtual string GetClientIdToDisplay()
	{
		return this.GetClientId();
	}

	public virtual string GetPartnerName()
	{
		return PartnerSetup.partner.ToString().ToLower();
	}

	public virtual void OverwriteUserId(string userid)
	{
	}

	public virtual void ParseParams(string userid = "")
	{
	}

	public virtual void OnFirstRun()
	{
	}

	public virtual Language GetDefaultLanguage()
	{
		return Language.English;
	}

	/// <summary>
	/// No store: the purchase is refused and nothing is credited.
	/// </summary>
	public virtual void Purchase(PurchaseKind type)
	{
		Debug.LogWarning(this.GetPartnerName() + ": no store, " + type + " not bought");
	}

	public virtual bool EnabledLeaderboards()
	{
		return false;
	}

	public virtual void ShowLeaderboard(Campaign campaign, int levelIndex)
	{
	}

	public virtual void CallStreamPublish(ShareObject shareObject, bool automatic)
	{
	}

	public virtual bool AutoShare()
	{
		return false;
	}

	public virtual bool CanShare()
	{
		return false;
	}

	public virtual bool CanLoginWithGoogle()
	{
		return false;
	}

	public virtual bool CanLoginWithFacebook()
	{
		return false;
	}

	public virtual bool CanLoginWithOk()
	{
		return false;
	}

	public virtual bool CanLoginWithKakao()
	{
		return false;
	}

	public virtual void InviteFriends()
	{
		Debug.Log(this.GetPartnerName() + ": no friends to invite");
	}

	public virtual void ReportCampaignCompleted(Campaign campaign)
	{
	}

	/// <summary>
	/// Schedules the local notification for the time the lives are full again: not for premium
	/// accounts or full lives, and with onlyWhenEmpty only when no life is left.
	/// </summary>
	public virtual void NotifyWhenLivesFull(bool onlyWhenEmpty)
	{
		int lives = Wealth.Get(WealthType.LIVES);
		if (Wealth.IsPremiumAccount() || lives >= RubySetup.MaxLives || (onlyWhenEmpty && lives > 0))
		{
			return;
		}
		Notifications.RemoveAllLocalNotifications();
		Notifications.ScheduleLocalNotification(Wealth.GetLivesFullTime(), Localization.Get("LivesFullNotification"), Localization.Get("LivesFullNotificationTitle"));
	}

	public virtual void FetchFriendScores(string uid, Campaign campaign, int levelIndex, Action<FriendScores> scoreCallback)
	{
	}

	public virtual void Logout()
	{
	}

	public virtual void SyncFriends(string syncData)
	{
	}

	public virtual bool IsFriendsSupported()
	{
		return false;
	}
}
