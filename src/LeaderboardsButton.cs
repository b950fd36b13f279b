/*
 * Opens the leaderboard UI on click and is visible only when leaderboards are enabled and Google
 * login is not available. A static reference to the most recently awakened instance lets
 * SyncInstance refresh it from elsewhere. OnDestroy clears it only if it still points here, so a
 * newer instance keeps its reference.
 */
using UnityEngine;

public class LeaderboardsButton : SimpleButton {

    static LeaderboardsButton instance;

	internal void DefaultFill()
    {
    }

    void Awake()
    {
        DefaultFill();
        instance = this;
    }

    void OnDestroy() {
        if (instance == this) {
            instance = null;
        }
    }

    void Start() {
        Sync();
    }

    void OnClick()
    {
        OpenLeaderboards();
    }

    void OpenLeaderboards()
    {
        LeaderboardAchievementService.ShowUI();
    }


    void SyncVisibility()
    {
        if (Integration.EnabledLeaderboards() && !Auth.CanLoginWithGoogle()) {
            NGUITools.SetActiveSelf(this.gameObject, true);
        } else {
            NGUITools.SetActiveSelf(this.gameObject, false);
        }
    }

    internal void Sync()
    {
        SyncVisibility();
    }

    public static void SyncInstance() {
        if (instance != null) {
            instance.Sync();
        }
    }
	
}
