using UnityEngine;

/// <summary>
/// Shown while ads are shown; a click offers the account that removes them.
/// </summary>
public class RemoveAdsButton : MonoBehaviour
{
	private void Start()
	{
		this.Sync();
	}

	private void OnClick()
	{
		VipPopup.ShowPopup();
	}

	internal void Sync()
	{
		NGUITools.SetActiveSelf(base.gameObject, ZenmerexHelper.ShowAdsNow());
	}
}
