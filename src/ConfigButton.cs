/*
 * Button that opens the settings popup; it stays visible only while a settings or menu settings
 * popup exists and Auth.CanPlay() is true, and is hidden otherwise.
 */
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
		bool visible = SettingsPopup.PopupExists();
		if (!visible)
		{
			visible = MenuSettingsPopup.PopupExists();
		}
		if (visible)
		{
			visible = Auth.CanPlay();
		}
		NGUITools.SetActiveSelf(base.gameObject, visible);
	}

	internal void Sync()
	{
		this.SyncVisibility();
	}
}
