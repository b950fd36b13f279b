// Stand-in for Unity's local social user (Unity engine): a plain sign-in that logs in a made-up local player,
// succeeding unless a test sets Social.authenticationSucceeds to false.
using System;

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser : ILocalUser
	{
		public string id { get; private set; }
		public string userName { get; private set; }
		public bool authenticated { get; private set; }

		public LocalUser()
		{
			this.id = "0";
			this.userName = "";
		}

		public void Authenticate(Action<bool> callback)
		{
			this.authenticated = Social.authenticationSucceeds;
			if (this.authenticated)
			{
				this.id = "local-" + SystemInfo.deviceUniqueIdentifier.Substring(0, 12);
				this.userName = "Local Player";
			}
			Debug.Log("Social: authentication " + (this.authenticated ? "succeeded, user " + this.id : "failed"));
			if (callback != null)
			{
				callback(this.authenticated);
			}
		}
	}
}
