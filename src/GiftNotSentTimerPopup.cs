/*
 * Shows a preloaded popup that closes itself when its gift timer finishes; the timer callback is
 * attached in AfterStartAnimation, once the opening animation has run.
 */
using UnityEngine;

public class GiftNotSentTimerPopup : IngamePopup
{
    public GiftTimer timer;

    protected override void AfterStartAnimation()
    {
        timer.onTimerFinish = Close; 
    }

    public static void ShowPopup(System.Action onClose = null)
    { 
        GiftNotSentTimerPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(GiftNotSentTimerPopup)) as GiftNotSentTimerPopup;
        popup.onClose = onClose;
        popup.StartAnimation();
    }

}
