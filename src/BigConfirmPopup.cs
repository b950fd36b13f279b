/// <summary>
/// A confirm popup with room for a long text. Each text waits in the popup queue for the one
/// before to close.
/// </summary>
public class BigConfirmPopup : IngamePopup
{
	public UILabel Header;

	public static void ShowPopup(string text)
	{
		GuiBase.AddPopupQueue(delegate
		{
			BigConfirmPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(BigConfirmPopup)) as BigConfirmPopup;
			popup.Header.text = text;
			popup.StartAnimation();
		});
	}
}
