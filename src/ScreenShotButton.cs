/*
 * Takes a screenshot on click and is shown only when screenshots are allowed globally. A missing
 * UIButton is logged and leaves the button unwired and unsynced.
 */
using UnityEngine;

public class ScreenShotButton : MonoBehaviour
{

    public UIButton screenshotButton;

    internal void DefaultFill()
    {
        if (screenshotButton == null)
        {
            screenshotButton = GetComponent<UIButton>();
        }
    }

    void Awake()
    {
        DefaultFill();
        if (screenshotButton == null)
        {
            Debug.LogError("No screenshotButton found!");
            return;
        }
        EventDelegate.Set(screenshotButton.onClick, TakeScreenshot);
        Sync();
    }

    void TakeScreenshot()
    {
        Debug.Log("Virubajem pauzu!");
        // Hides the config panel's second level, passing true, before GuiBase captures the screen.
        ConfigPanel.instance.HideSecondLevel(true);
        GuiBase.TakeScreenshot();
        

    }

    void SyncVisibility()
    {
        NGUITools.SetActiveSelf(this.gameObject, GlobalSetup.allowScreenShots);
    }

    internal void Sync()
    {
        SyncVisibility();
    }
}
