/*
 * Connects the game to a Kakao SDK on Android through static calls to a Java adapter class. Login
 * data arrives as a JSON string in OnLogin. OnLogin stores that JSON and the user id, starts the
 * server auth coroutine and saves the auth info. On a failed login or on logout, the component
 * hands The.paymentService back to the stored paymentService and destroys itself. After
 * authorization it asks the SDK for friends and uploads the player's profile, so OnLogin must run
 * before OnAuthorized. SyncFriends splits the friend JSON into app friends, which are synced to
 * the server, and invitable friends, which feed the invite popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KakaoPaymentService : ProxyPaymentService
{
	/// <summary>
	/// Java class whose static methods CallSdkApi invokes by name.
	/// </summary>
	private const string SDK_JAVA_CLASS = "com.dalderio.kakao.KakaoAdapter";

	/// <summary>
	/// Raw login JSON, assigned only in OnLogin and decoded again in OnAuthorized to read nickname
	/// and profile_image_url.
	/// </summary>
	public static string userData;
	
	public string uid;

	/// <summary>
	/// Friends from the friends_info list, appended by SyncFriends and handed to the invite popup.
	/// </summary>
	private List<FriendInfo> invitableFriends = new List<FriendInfo>();

	public override AuthRequest GetAuthRequest()
	{
		// Callers get null rather than a request while Auth reports authorization as disabled.
		if (!global::Auth.IsAuthEnabled())
		{
			return null;
		}
		return new DeviceAuthRequest(uid, "ANDROID");
	}

	public override bool CanLoginWithKakao()
	{
		return false;
	}

	public override bool CanLoginWithGoogle()
	{
		return false;
	}

	public override bool CanLoginWithFacebook()
	{
		return false;
	}

	public override void Init(string userid)
	{
		base.Init(userid);
		KakaoLoader.Init();
	}

	public override void Logout()
    {
        CallSdkApi("logout");
        DeactivateIntegration();
	}

	/// <summary>
	/// user_id goes through ToString, so numeric and string ids both work; for example
	/// {"user_id":12345} gives uid "12345".
	/// </summary>
	public void OnLogin(string loginData)
	{
        Hashtable hash = (Hashtable)JSON.JsonDecode(loginData);
        userData = loginData;
        uid = hash["user_id"].ToString();
        Debug.Log("Uid: " + uid);

        AuthorizationSuccess();
	}
	
	public void OnFailed(string details)
    {
        Debug.LogError(details);

        AuthorizationFailed();
	}

    private void AuthorizationFailed()
    {
        Debug.Log("Authorization failed with kakao");
        DeactivateIntegration();
	}

    private void DeactivateIntegration()
    {
        // The switch back happens before Destroy, so the login buttons resync against the restored
        // service.
        The.paymentService = paymentService;
        GameObject.Destroy(this);

        IntegrationCallbacks.SyncAllLoginButtons();
    }

    private void AuthorizationSuccess()
    {
        Debug.Log("Kakao authenticated, user: " + uid);
        // Built from the uid that OnLogin just set.
        AuthRequest request = GetAuthRequest();

        StartCoroutine(RequestAuthCoroutine(request));

        AuthorizationInfo authInfo = new AuthorizationInfo(uid, "KAKAO");
        // Saved under the "auth_info" key with the "KAKAO" tag; Save writes PlayerPrefs to disk at
        // once.
        SetAuthorizationInfo(authInfo.Serialize());
    }

    protected void SetAuthorizationInfo(string data)
    {
        PlayerPrefs.SetString("auth_info", data);
        PlayerPrefs.Save();
    }

	public override void OnAuthorized()
	{
		base.OnAuthorized();

		// Asks the Java adapter for friends, then sends the profile with the current language; the
		// reply is only logged.
		CallSdkApi("receiveFriends");
		Hashtable hash = (Hashtable)JSON.JsonDecode(userData);

        Server.SendPostRequest(Friends.CreateSyncMyInfoRequest((string) hash["nickname"], (string) hash["profile_image_url"], string.Empty, 0, LanguageConfig.CurrentLanguage.ToString()), (WWWRequest www) => { Debug.Log("Sync my info done"); } );
	}

	/// <summary>
	/// Each call opens a fresh AndroidJavaClass and disposes it afterwards, and args are passed
	/// through as Java parameters, so this works only on Android.
	/// </summary>
	public static void CallSdkApi(string apiName, params object[] args)
	{
		Debug.Log("Unity3D " + apiName + " calling...");
		
		using (AndroidJavaClass cls = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			cls.CallStatic(apiName, args);
		}
	}

	public override void SyncFriends(string friendsJson)
	{
		Debug.Log("Friends received:" + friendsJson);

		System.Object friendsObject = JSON.JsonDecode(friendsJson);
		// Any JSON that is not an object, such as a top-level array, is skipped without syncing.
		if (friendsObject.GetType() != typeof(Hashtable))
        {
			return;
		}
		
		Hashtable hash = (Hashtable)friendsObject;
		
		List<AbstractRequest> friends = new List<AbstractRequest>();

        // app_friends_info lists friends already in the app; all of them are sent in one array
        // request, and on success the server's list replaces the local one.
        ArrayList array = (ArrayList)hash["app_friends_info"];
        foreach (Hashtable item in array)
        {
			string friendUid = item["user_id"].ToString();
			string name = (string)item["nickname"];
			string photo = (string)item["profile_image_url"];
			
			friends.Add(new SyncFriend(friendUid, name, photo, string.Empty, null));
        }
		
		Debug.Log("Will sync " + friends.Count + " friends");
        Server.SendPostRequestArray(SyncFriendsRequest.CreateSyncFriendsRequest() , friends, 
            (WWWRequest request) => {
			Debug.Log("Sync my friends done");
            GetFriendsResponse getFriendsResponse = WWWRequestEncoder.DecodeResponse<GetFriendsResponse>(request, GetFriendsResponse.Deserialize);

            Friends.UpdateFriends(getFriendsResponse.friends);
		}, (WWWRequest request) => {
			Debug.Log("SyncFriendsRequest Failed");
		});

		//invitable friends
        array = (ArrayList)hash["friends_info"];
        // friends_info entries become invitable friends, with user_id converted by ToString as
        // above.
        foreach (Hashtable item in array)
        {
            FriendInfo friend = new FriendInfo();
            friend.name = (string)item["nickname"];
			friend.uid = item["user_id"].ToString();
            friend.photo = (string)item["profile_image_url"];
			
            invitableFriends.Add(friend);
        }
		// With no current auth, the local friend list is filled straight from the parsed app
		// friends instead of from the server reply.
		if (global::Auth.currentAuth == null)
        {
			List<FriendInfo> infos = new List<FriendInfo>();
			foreach (SyncFriend friend in friends)
            {
				FriendInfo info = new FriendInfo();
				info.uid = friend.uid;
				info.name = friend.name;
                info.lastName = friend.lastName;
				info.photo = friend.photo;
				infos.Add(info);
			}
            Friends.UpdateFriends(infos);

			DictionaryFixed<string, FriendInfo> dictionary = new DictionaryFixed<string, FriendInfo>();
			foreach (FriendInfo friend in infos)
            {
				dictionary[friend.uid] = friend;
			}
		}
	}

    //message receivers

    private void OnQuit(string tmp)
    {
        // Message receiver; its string argument is ignored.
        Application.Quit();
    }

	public override void Auth(string userID)
	{
		// userID is ignored, and the request is built from the stored uid.
		StartCoroutine(RequestAuthCoroutine(GetAuthRequest()));
	}

	public override void InviteFriends()
	{
		InviteFriendsPopup.ShowPopup(invitableFriends, delegate(List<FriendInfo> list) {
		});
	}

	public override bool IsFriendsSupported()
	{
		return true;
	}
}
