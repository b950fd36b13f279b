/*
 * Shows the invite-friends popup once, then invites directly on later requests, using the static
 * shownBenefits flag to tell them apart. Requests go through GuiBase.AddPopupQueue, so the support
 * check and the choice happen when the queue runs.
 */
using System;

public class InviteFriendsSimplePopup : IngamePopup
{
    public UIButton inviteButton;

    /// <summary>
    /// Set only after the popup is actually shown, so a missing prefab leaves it false.
    /// </summary>
    static bool shownBenefits = false;

    public static void ShowPopup(Action onCloseAction = null)
    {
        GuiBase.AddPopupQueue(() => ShowPopupInternal(onCloseAction));
    }

    public static bool PopupExists()
    {
        return PrefabLibrary.PopupExists(typeof(InviteFriendsSimplePopup));
    }

    static void ShowPopupInternal(Action onClose)
    {
        if (Friends.IsFriendsSupported())
        {
            if (!shownBenefits)
            {
                if (PopupExists())
                {
                    var popup = PrefabLibrary.GetPreloadedPopup(typeof(InviteFriendsSimplePopup)) as InviteFriendsSimplePopup;
                    popup.onClose = onClose;
                    popup.Init();
                    popup.StartAnimation();
                    shownBenefits = true;
                }
                else
                {
                    UnityEngine.Debug.Log("InviteFriendsSimplePopup not found - just inviting!");
                    Friends.InviteFriends();
                }
            }
            else
            {
                UnityEngine.Debug.Log("Benifits already shown! Just inviting!");
                Friends.InviteFriends();
            }
        }
        else
        {
            UnityEngine.Debug.Log("No friends supported yet for this partner");
        }
    }

    void Init()
    {
        // EventDelegate.Set replaces the button's delegates, so reopening the popup does not stack
        // invite handlers.
        EventDelegate.Set(inviteButton.onClick, Friends.InviteFriends);
    }
}
