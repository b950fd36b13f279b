/*
 * Opens a configured group URL on click. The button shows only outside game scenes, and only when
 * the URL is set and the partner is Ok or OkAndroid. Awake subscribes Sync to the static
 * login-state event so visibility is recomputed on login changes. OnDestroy unsubscribes so the
 * static event stops calling a destroyed object.
 */
using UnityEngine;

public class OkGroupButton : SimpleButton
{
    public UIButton okGroupButton;
    public string okGroupUrl = string.Empty;

    internal void DefaultFill()
    {
        if (okGroupButton == null)
        {
            okGroupButton = GetComponent<UIButton>();
        }
    }
    void Awake()
    {
        DefaultFill();
        if (okGroupButton == null)
        {
            Debug.LogError("No okGroupButton found!");
            return;
        }
        // With an empty URL the click stays unwired, and SyncVisibility hides the button in that
        // case anyway.
        if (okGroupButton != null && okGroupUrl != string.Empty )
        {
            EventDelegate.Set(okGroupButton.onClick,delegate() { 
                    Utils.OpenURL(okGroupUrl);
            });

        }
        Sync();

        LoginButtons.onChangeLoginState += Sync;
    }

    void OnDestroy() {
        LoginButtons.onChangeLoginState -= Sync;
    }


    internal void Sync()
    {
        SyncVisibility();
    }

    void SyncVisibility()
    {
        if (okGroupButton == null)
        {
            Debug.LogError("No okGroupButton found!");
            return;
        }
        // Game scenes hide the button whatever the URL or partner.
        if (ScenesLogic.IsGameScene())
        {
            NGUITools.SetActiveSelf(okGroupButton.gameObject, false);
        }
        else
        {
            if (okGroupUrl != string.Empty)
            {
                if ((PartnerSetup.partner == PartnerKind.Ok)  || (PartnerSetup.partner == PartnerKind.OkAndroid))
                {
                    NGUITools.SetActiveSelf(okGroupButton.gameObject, true);
                }
                else
                {
                    NGUITools.SetActiveSelf(okGroupButton.gameObject, false);
                }
            }
            else
            {
                NGUITools.SetActiveSelf(okGroupButton.gameObject, false);
            }
        }
    }

}
