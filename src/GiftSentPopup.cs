/*
 * Fetches the preloaded popup instance, stores the optional close callback, then starts its
 * opening animation.
 */
using UnityEngine;

public class GiftSentPopup : IngamePopup
{

    public static void ShowPopup(System.Action onClose = null)
    {
        GiftSentPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(GiftSentPopup)) as GiftSentPopup;
        popup.onClose = onClose;
        popup.StartAnimation();
    }

}
