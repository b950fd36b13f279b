/*
 * Button that opens a fixed group page. It is shown only on Android, iOS and the Windows editor,
 * never in a game scene, and this is rechecked whenever the login state changes.
 */
using UnityEngine;

public class FacebookGroupButton : SimpleButton
{
	private const string FacebookGroupUrl = "https://www.facebook.com/SampleStudioPage";

	public UIButton facebookGroupButton;

	internal void DefaultFill()
	{
		if (this.facebookGroupButton == null)
		{
			this.facebookGroupButton = base.GetComponent<UIButton>();
		}
	}

	private void Awake()
	{
		this.DefaultFill();
		if (this.facebookGroupButton == null)
		{
			Debug.LogError("No facebookGroupButton found!");
			return;
		}
		if (this.facebookGroupButton != null)
		{
			// Set replaces any click handlers already on the button.
			EventDelegate.Set(this.facebookGroupButton.onClick, delegate
			{
				Utils.OpenURL(FacebookGroupUrl);
			});
		}
		this.Sync();
		// Subscribed after the first Sync; OnDestroy removes it so a destroyed button is not
		// called.
		LoginButtons.onChangeLoginState += this.Sync;
	}

	private void OnDestroy()
	{
		LoginButtons.onChangeLoginState -= this.Sync;
	}

	private void SyncVisibility()
	{
		if (this.facebookGroupButton == null)
		{
			Debug.LogError("No facebookGroupButton found!");
			return;
		}
		if (ScenesLogic.IsGameScene())
		{
			NGUITools.SetActiveSelf(this.facebookGroupButton.gameObject, false);
		}
		else if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WindowsEditor)
		{
			NGUITools.SetActiveSelf(this.facebookGroupButton.gameObject, true);
		}
		else
		{
			NGUITools.SetActiveSelf(this.facebookGroupButton.gameObject, false);
		}
	}

	internal void Sync()
	{
		this.SyncVisibility();
	}
}
