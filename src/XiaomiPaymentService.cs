/*
 * Xiaomi service built on StandalonePaymentService. It sends no server auth request; Auth only
 * reports success after a short delay. Purchases are forwarded to a Java adapter by PurchaseKind
 * name, and the adapter's reply comes back through OnPurchase, which parses that name back into
 * the enum. Friends arrive as JSON through OnFriendsReceived and are synced to the server the same
 * way as in the Kakao service.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

class XiaomiPaymentService : StandalonePaymentService
{
    private const string SDK_JAVA_CLASS = "com.dalderio.xiaomi.XiaomiAdapter";

	public override AuthRequest GetAuthRequest()
	{
		return null;
	}

    public override void Auth(string userID)
    {
        base.StartCoroutine(FakeAuth());
    }

	//message receivers

    public void OnFriendsReceived(string friendsJson)
    {
        Debug.Log("Friends received:" + friendsJson);

        Hashtable hash = (Hashtable)JSON.JsonDecode(friendsJson);

        List<AbstractRequest> friends = new List<AbstractRequest>();

        // Only app_friends is read here.
        ArrayList array = (ArrayList)hash["app_friends"];
        foreach (Hashtable item in array)
        {
            // user_id must be a JSON string here, because it is cast rather than converted with
            // ToString.
            string friendUid = (string)item["user_id"];
            string name = (string)item["nickname"];
            string photo = (string)item["profile_image_url"];

            friends.Add(new SyncFriend(friendUid, name, photo, string.Empty, null));
        }

        Debug.Log("Will sync " + friends.Count + " friends");
        Server.SendPostRequestArray(SyncFriendsRequest.CreateSyncFriendsRequest(), friends,
            (WWWRequest request) =>
            {
                Debug.Log("Sync my friends done");
                GetFriendsResponse getFriendsResponse = WWWRequestEncoder.DecodeResponse<GetFriendsResponse>(request, GetFriendsResponse.Deserialize);

                Friends.UpdateFriends(getFriendsResponse.friends);
            }, (WWWRequest request) =>
            {
                Debug.Log("SyncFriendsRequest Failed");
            });

		// With no current auth, the local list is filled from the parsed entries without waiting
		// for the server.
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

    private void OnQuit(string tmp)
    {
        Application.Quit();
    }

    private static void CallSdkApi(string apiName, params object[] args)
    {
        Debug.Log("Unity3D " + apiName + " calling...");

        // A new Java class handle is opened and disposed for every call.
        using (AndroidJavaClass cls = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            cls.CallStatic(apiName, args);
        }
    }

	private IEnumerator FakeAuth()
	{
		// The success steps run on a later frame: first Auth.SetReady, then the save-ready notice,
		// then OnAuthorized.
		yield return new WaitForSeconds(0.1f);
		global::Auth.SetReady();
		Integration.OnAuthorizationSuccessSaveReady();
		OnAuthorized();
	}

	public override void InviteFriends()
	{
	}

	public override string GetPartnerName()
	{
		return "xiaomi";
	}

	public override void OverwriteUserId(string userid)
	{
	}

	public override void Purchase(PurchaseKind type)
	{
        // The adapter receives the enum name, and the same text has to come back in OnPurchase.
        CallSdkApi("purchase", type.ToString());
	}

    public void OnPurchase(string productCode)
    {
        Debug.Log("Purchase OK: " + productCode);
        // Enum.Parse throws ArgumentException when the code does not name a PurchaseKind.
        PurchaseKind kind = (PurchaseKind) System.Enum.Parse(typeof(PurchaseKind), productCode);
        Payments.PurchaseMade(kind, 0, Payments.GetItemValue(kind));
    }

	public override void OnFirstRun()
	{
	}

	public override void SyncFriends(string syncData)
	{
	}

    public override Language GetDefaultLanguage()
    {
        return Language.Chinese;
    }

    public override string GetClientId()
    {
        // The device identifier serves as the client id, so it stays the same for each device.
        return SystemInfo.deviceUniqueIdentifier;
    }

    public override void ParseParams(string userid = "")
    {
    }
}
