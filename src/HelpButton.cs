/*
 * Opens the tutorial popup on click and, from Start, shows the button only while a tutorial popup
 * exists. A missing UIButton is logged and leaves the click unwired.
 */
using UnityEngine;

public class HelpButton : MonoBehaviour
{

    public UIButton helpButton;

    internal void DefaultFill()
    {
        if (helpButton == null)
        {
            helpButton = GetComponent<UIButton>();
        }
    }

    void Awake()
    {
        DefaultFill();
        if (helpButton == null)
        {
            Debug.LogError("No helpButton found!");
            return;
        }
        // EventDelegate.Set replaces any earlier onClick handlers with this one.
        EventDelegate.Set(helpButton.onClick, ShowTutorialPopup);
    }

    void Start()
    {
        Sync();
    }

    void ShowTutorialPopup()
    {
        TutorialPopup.ShowPopup(null);
    }

    void SyncVisibility()
    {
        NGUITools.SetActiveSelf(this.gameObject, TutorialPopup.PopupExists());
    }

    internal void Sync()
    {
        SyncVisibility();
    }

}
