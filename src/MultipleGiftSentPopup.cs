/*
 * Fetches the preloaded popup without an existence check, stores the optional close callback and
 * animates it in.
 */
using UnityEngine;

public class MultipleGiftSentPopup : IngamePopup {
	public static void ShowPopup(System.Action onClose = null)
	{
		MultipleGiftSentPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(MultipleGiftSentPopup)) as MultipleGiftSentPopup;
		popup.onClose = onClose;
		popup.StartAnimation();
	}
}
