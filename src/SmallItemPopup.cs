/*
 * Shows a sprite with a line of text in the preloaded SmallItemPopup, filling it before it
 * animates. When that prefab is missing, it falls back to ConfirmPopup with the text and close
 * callback but without the sprite.
 */
using System;
using UnityEngine;

public class SmallItemPopup : IngamePopup
{
    public UILabel PopupName;
    public UISprite PopupItem;

    public void SetItem(string spriteName, string text)
    {
        PopupItem.spriteName = spriteName;
        PopupName.text = text;
    }

    public static void ShowPopup(string spriteName, string text, Action onClose = null)
    {
        if (PrefabLibrary.PopupExists(typeof(SmallItemPopup)))
        {
            var popup = PrefabLibrary.GetPreloadedPopup(typeof(SmallItemPopup)) as SmallItemPopup;
            popup.SetItem(spriteName, text);
            popup.onClose = onClose;
            popup.StartAnimation();
        }
        else
        {
            Debug.LogError("SmallItemPopup not found! Showing simple popup!");
            ConfirmPopup.ShowPopup(text, onClose);
        }
    }
}
