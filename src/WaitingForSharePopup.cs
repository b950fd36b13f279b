/// <summary>
/// Shown while a share waits for the partner's page.
/// </summary>
public class WaitingForSharePopup : IngamePopup
{
	/// <summary>
	/// The popup while it is shown, so a blocked-page notice can close it; null otherwise.
	/// </summary>
	public static WaitingForSharePopup popup;

	public static void ShowPopup()
	{
		WaitingForSharePopup shown = PrefabLibrary.GetPreloadedPopup(typeof(WaitingForSharePopup)) as WaitingForSharePopup;
		shown.onClose = delegate
		{
			WaitingForSharePopup.popup = null;
		};
		WaitingForSharePopup.popup = shown;
		shown.StartAnimation();
	}
}
