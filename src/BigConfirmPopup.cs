/// <summary>
/// A confirm popup with room for a long text.
/// </summary>
public class BigConfirmPopup : IngamePopup
{
	public UILabel Header;

	public static void ShowPopup(string text)
	{
		BigConfirmPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(BigConfirmPopup)) as BigConfirmPopup;
		popup.Header.text = text;
		popup.StartAnimation();
	}
}
