/*
 * Keeps a fullscreen control in step with the window state. Awake fills missing references, wires
 * the click to the fullscreen toggle and runs Sync, and OnEnable syncs again. Sync shows or hides
 * the whole object by the global fullscreen permission, then shows the current state through a
 * checkbox or, without one, through the button sprite.
 */
using UnityEngine;

public class FullscreenButton : MonoBehaviour
{

    public UIButton fullscreenButton;
    public UIToggle fullscreenCheckbox;

    /// <summary>
    /// Only fields left empty in the Inspector are looked up on this GameObject, so assigned
    /// references win.
    /// </summary>
    internal void DefaultFill()
    {
        if (fullscreenButton == null)
        {
            fullscreenButton = GetComponent<UIButton>();
        }
        if (fullscreenCheckbox == null)
        {
            fullscreenCheckbox = GetComponent<UIToggle>();
        }
    }
    void Awake()
    {
        DefaultFill();
        if (fullscreenButton == null)
        {
            Debug.LogError("No fullscreenButton found!");
            // With no button there is nothing to click, so the handler stays unwired and Sync is
            // skipped.
            return;
        }
        EventDelegate.Set(fullscreenButton.onClick, Utils.ToggleFullscreen);
        Sync();
    }

    void SyncVisibility()
    {
        NGUITools.SetActiveSelf(this.gameObject, GlobalSetup.allowFullScreen);
    }

    void OnEnable()
    {
        Sync();
        ShowFakeButton();
    }

    public void SyncFullScreen()
    {

        // A checkbox takes precedence; the minimize/maximize sprite swap only runs when no toggle
        // is present.
        if (fullscreenCheckbox != null)
        {
            fullscreenCheckbox.value = Utils.IsFullscreen();
        }
        else
        {

            if (fullscreenButton != null)
            {
                if (Utils.IsFullscreen())
                {
                    fullscreenButton.transform.SetSpriteName("minimize");
                }
                else
                {
                    fullscreenButton.transform.SetSpriteName("maximize");
                }
            }
        }

    }

    void ShowFakeButton()
    {


    }

    static void HideFlashFullScreenButton()
    {

    }

    public void OnDisable()
    {
        HideFlashFullScreenButton();
    }



    internal void Sync()
    {
        SyncVisibility();
        SyncFullScreen();
    }
}
