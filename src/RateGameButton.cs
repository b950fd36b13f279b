/*
 * Shows the button only when a rate-game popup exists, checked once in Start, and opens that popup
 * on click.
 */
using UnityEngine;

public class RateGameButton : SimpleButton {

    internal void DefaultFill()
    {
    }

    void Awake()
    {
        DefaultFill();
    }

    void Start() {
        Sync();
    }

    void SyncVisibility()
    {
         NGUITools.SetActiveSelf(this.gameObject, RateGamePopup.PopupExists());  
    }

    void OnClick()
    {
        RateGamePopup.ShowPopup(null);
    }

    internal void Sync()
    {
        SyncVisibility();
    }
}
