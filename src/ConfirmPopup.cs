using UnityEngine;

public class ConfirmPopup : IngamePopup {

	public UILabel Header;
	public UIButton ConfirmButton;
	public UILabel ConfirmLabel;

	public static void ShowPopup(string headerText, System.Action onClose = null)
	{
		ShowPopup(headerText, string.Empty, null, onClose);
	}

	public static void ShowPopup(string headerText, string secondButtonText, System.Action secondButtonAction, System.Action onClose = null)
	{
		ConfirmPopup confirmPopup = PrefabLibrary.GetPreloadedPopup(typeof(ConfirmPopup)) as ConfirmPopup;
		confirmPopup.onClose = onClose;
		confirmPopup.Init(headerText, secondButtonText, secondButtonAction);
		confirmPopup.StartAnimation();
	}

	internal System.Action secondButtonAction;

	private float? closeButtonX;

	internal void Init (string headerText, string secondButtonText, System.Action secondButtonAction)
	{
		Header.text = headerText;
		if (closeButtonX == null) {
			closeButtonX = CloseButton.transform.localPosition.x;
		}

		// The second button appears only when both its text and its action are given; otherwise it
		// is hidden and the close button is moved to the horizontal centre, and it goes back to its
		// own place when the second button shows again.
		if (string.IsNullOrEmpty(secondButtonText) || secondButtonAction == null) {
			NGUITools.SetActiveSelf(ConfirmButton.gameObject, false);
			CloseButton.transform.localPosition = new Vector2(0, CloseButton.transform.localPosition.y);
		} else {
			NGUITools.SetActiveSelf(ConfirmButton.gameObject, true);
			CloseButton.transform.localPosition = new Vector2(closeButtonX.Value, CloseButton.transform.localPosition.y);
			ConfirmLabel.text = secondButtonText;
			this.secondButtonAction = secondButtonAction;
		}
	}

	protected override void ManualStart ()
	{
		EventDelegate.Set(ConfirmButton.onClick, delegate()
		{
			// The popup is cancelled before the action runs, so the action may open another popup.
			Cancel();
			// Null is tolerated because the handler is wired once, while the action is set on each
			// show.
			if (secondButtonAction!=null)
			{
				secondButtonAction();
			}
		});
	}
}
