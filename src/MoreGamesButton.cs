/*
 * Shows a link to more of the publisher's games when the helper allows it, and opens the store
 * listing on click.
 */
using UnityEngine;

public class MoreGamesButton : SimpleButton
{
    internal void DefaultFill()
    {
    }
    void Awake()
    {
        DefaultFill();
        Sync();
    }

    void SyncVisibility()
    {
        if (ZenmerexHelper.ShowMoreGames())
        {
            NGUITools.SetActiveSelf(this.gameObject, true);
        }
        else
        {
            NGUITools.SetActiveSelf(this.gameObject, false);
        }
    }

    internal void Sync()
    {
        SyncVisibility();
    }

    /// <summary>
    /// Hides the object without checking the visibility rule, so a later Sync can show it again.
    /// </summary>
    public void Remove()
    {
        NGUITools.SetActiveSelf(this.gameObject, false);
    }

    void OnClick()
    {
        Debug.Log("Opening More Games!");
        MoreGames();
    }

    public void MoreGames()
    {

        // The store app URI is tried first; if OpenURL throws, the web store page opens through
        // Utils instead.
        try
        {
            Application.OpenURL(@"market://search?q=pub:Puzzle+Games+-+WelbeVel");
        }
        catch
        {
            Utils.OpenURL("https://play.google.com/store/apps/developer?id=Puzzle+Games+-+WelbeVel");
        }
    }
}
