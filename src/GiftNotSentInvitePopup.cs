/*
 * Shows a preloaded popup whose invite button, wired once in ManualStart, closes it and then opens
 * the simple friend-invite popup; ShowPopup stores the optional close callback before starting the
 * opening animation.
 */
using UnityEngine;

public class GiftNotSentInvitePopup : IngamePopup
{
    public UIButton inviteButton;

    protected override void ManualStart()
    {
        EventDelegate.Set(inviteButton.onClick, delegate
        {
            Close();
            InviteFriendsSimplePopup.ShowPopup();
        });
    }
     
    public static void ShowPopup(System.Action onClose = null)
    {
        GiftNotSentInvitePopup popup = PrefabLibrary.GetPreloadedPopup(typeof(GiftNotSentInvitePopup)) as GiftNotSentInvitePopup;
        popup.onClose = onClose;
        popup.StartAnimation();
    }

}
