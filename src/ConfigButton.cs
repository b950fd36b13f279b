using UnityEngine;

public class ConfigButton : SimpleButton
{
	internal void DefaultFill()
	{
	}

	private void Awake()
	{
		this.DefaultFill();
	}

	private void Start()
	{
		this.Sync();
	}

	private void OnClick()
	{
		SettingsPopup.ShowPopup(null);
	}

	private void SyncVisibility()
	{
		// Visible only while a settings or menu settings popup exists and Auth.CanPlay() holds.
		bool flag = SettingsPopup.PopupExists();
		if (!flag)
		{
			flag = MenuSettingsPopup.PopupExists();
		}
		if (flag)
		{
			flag = Auth.CanPlay();
		}
		NGUITools.SetActiveSelf(base.gameObject, flag);
	}

	internal void Sync()
	{
		this.SyncVisibility();
	}
}
