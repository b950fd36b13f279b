/*
 * Shows the first settings popup available, falling back from this menu variant to the base
 * SettingsPopup and finally to the language picker, logging a message in that last case; Init runs
 * before the close callback is set and the animation starts.
 */
using UnityEngine;

public class MenuSettingsPopup : SettingsPopup
{
    public static bool PopupExists()
    {
        return PrefabLibrary.PopupExists(typeof(MenuSettingsPopup));
    }

    public static void ShowPopup(System.Action onClose = null)
    {
        if (PopupExists())
        {
            SettingsPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(MenuSettingsPopup)) as MenuSettingsPopup;
            popup.Init();
            popup.onClose = onClose;
            popup.StartAnimation();
        }
        else if (SettingsPopup.PopupExists())
        {
            SettingsPopup.ShowPopup(onClose);
        }
        else
        {
            UnityEngine.Debug.Log("Popup not exists! MenuSettingsPopup");
            LanguagePickerPopup.ShowPopup(onClose);
        }
    }
}
