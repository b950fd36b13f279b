/*
 * One entry in a language picker. SetButtonLanguage must run first to bind a Language value and an
 * optional callback, and it fills the flag sprite and label from the enum name. SetLanguage
 * switches the app language by that name, refreshes the marker and then calls the callback.
 */
using UnityEngine;

public class LanguageButton : MonoBehaviour
{
    public UISprite flag;
    public UILabel label;
    public GameObject selectedObject;
    Language langauge;

    System.Action onChange;
    internal void SetButtonLanguage(Language newLangauge, System.Action onChangeLangauge)
    {
        onChange = onChangeLangauge;
        langauge = newLangauge;
        flag.spriteName = langauge.ToString();
        label.text = langauge.ToString();
        UpdateButton();
    }

    public void SetLanguage()
    {
        LanguageUtils.ChangeLanguage(langauge.ToString());
        UpdateButton();
        if (onChange != null)
        {
            onChange();
        }
    }

    /// <summary>
    /// The marker is shown only when this button's language equals the current language.
    /// </summary>
    internal void UpdateButton()
    {
        if (LanguageConfig.CurrentLanguage == langauge)
        {
            NGUITools.SetActiveSelf(selectedObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(selectedObject, false);
        }
    }
}
