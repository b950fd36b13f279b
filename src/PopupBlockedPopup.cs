/*
 * Shows a single cached notice, fetching the preloaded instance on first use, after closing any
 * open WaitingForSharePopup; the browser name is only logged.
 */
using UnityEngine;

public class PopupBlockedPopup : IngamePopup
{
    public static PopupBlockedPopup popupBlockedPopup;

    public static void ShowPopup(string browserName)
    {
        if (popupBlockedPopup == null)
        {
            popupBlockedPopup = PrefabLibrary.GetPreloadedPopup(typeof(PopupBlockedPopup)) as PopupBlockedPopup;
        }

        Debug.Log("Blocked popup at:" + browserName);

        if (WaitingForSharePopup.popup != null)
        {
            WaitingForSharePopup.popup.Close();
        }

        popupBlockedPopup.StartAnimation();
    }
}
