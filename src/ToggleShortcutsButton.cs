/*
 * Links a toggle to the shared GuiBase.ShowShortcuts flag, hiding the toggle when
 * GlobalSetup.allowShortCuts is false.
 */
using UnityEngine;

public class ToggleShortcutsButton : MonoBehaviour
{
    public UIToggle shortcutsCheckbox;

	// Use this for initialization
	void Awake ()
    {
        if (shortcutsCheckbox == null)
        {
            shortcutsCheckbox = GetComponent<UIToggle>();
        }		

        // Set replaces any handlers already on onChange, so ToggleShortcuts is the only one.
        EventDelegate.Set(shortcutsCheckbox.onChange, ToggleShortcuts);

        NGUITools.SetActiveSelf(gameObject, GlobalSetup.allowShortCuts);

        SyncShowShortcuts();
	}

    public void ToggleShortcuts()
    {
        // UIToggle.current is the toggle whose onChange is firing, so call this only from that
        // event.
        GuiBase.ShowShortcuts = UIToggle.current.value;
    }

    public void SyncShowShortcuts()
    {
        shortcutsCheckbox.value = GuiBase.ShowShortcuts;
    }
}
