/// <summary>
/// Shows the lives-lost popup, which animates a "-1" (or "-0" for premium accounts) and closes
/// itself on a timer. The short ShowPopup overload reads premium status and lives from Wealth and
/// in every branch chains LoseLevelPopup as the close callback. The full overload closes any open
/// pause popup, schedules the animations and the auto-close, and falls back to invoking the
/// callback directly when the prefab is missing, so the loss flow continues either way.
/// </summary>
public class LiveLostPopup : IngamePopup {

    public UILabel livesLabel;
    public UILabel minusLiveAnim;
    public UILabel loseTextLabel;

    public static bool PopupExists()
    {
        return PrefabLibrary.PopupExists(typeof(LiveLostPopup));
    }

    public static void ShowPopup(LostCondition lostCondition, int lives, bool premium, System.Action onClose)
    {
        if (PopupExists())
        {
            LiveLostPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(LiveLostPopup)) as LiveLostPopup;

            popup.SetLivesLeft(lostCondition, lives, premium);
            popup.onClose = onClose;
            popup.CheckPausePopups();
            popup.StartAnimation();
            return;
        }

        UnityEngine.Debug.LogError("LiveLostPopup is null, while losing: " + lostCondition + " - Lives: " + lives + " VIP:" + premium);

        if (onClose != null)
            onClose();
    }

    void CheckPausePopups()
    {
        LevelPausePopup.CloseInstance();
    }

    internal void SetLivesLeft(LostCondition lostCondition, int lives, bool premium)
    {
        minusLiveAnim.alpha = 0f;
        float minusDuration = 2f;
        int animTimeout = 700;
        int autoCloseTimeout = 2000;

        if (GlobalSetup.bot)
        {
            autoCloseTimeout = 800;
        }

        if (loseTextLabel != null)
        {
            loseTextLabel.text = Localization.Get(lostCondition.ToString());
            // A lose-reason label stretches every phase by 0.7: for a bot with the label, the
            // animation starts at 1400, fades in over 0.9 (2.7 / 3), and auto-close fires at 1500
            // instead of 2000.
            minusDuration += 0.7f;
            animTimeout += 700;
            autoCloseTimeout += 700;
        }

        if (premium == false)
        {
            minusLiveAnim.text = "-1";
            // The label starts at the count before the loss, lives + 1, and drops to lives when
            // the timeout fires; with 2 lives left it shows 3, then 2.
            livesLabel.text = string.Format(Localization.Get("LivesLeftSimple"), (1 + lives));

            UIUtils.SetTimeout(delegate
            {
                // Null checks guard against the labels being destroyed before the delayed call
                // runs.
                if (livesLabel != null)
                    livesLabel.text = string.Format(Localization.Get("LivesLeftSimple"), lives);

                if (minusLiveAnim != null)
                {
                    TweenAlpha.Begin(minusLiveAnim.gameObject, minusDuration / 3f, 1f);
                    TweenPosition.Begin(minusLiveAnim.gameObject, minusDuration, new UnityEngine.Vector2(-48, 60));
                }
            }, animTimeout, "LiveLostAnimation1");
        }
        else
        {
            minusLiveAnim.text = "-0";
            livesLabel.text = string.Format(Localization.Get("LivesLeftSimple"), '∞');

            UIUtils.SetTimeout(delegate
            {
                if (minusLiveAnim != null)
                {
                    TweenAlpha.Begin(minusLiveAnim.gameObject, minusDuration / 3f, 1f);
                    TweenPosition.Begin(minusLiveAnim.gameObject, minusDuration, new UnityEngine.Vector2(-48, 60));
                }
            }, animTimeout, "LiveLostAnimation1Simple");
        }

        // Scheduled in both branches, so the popup closes itself without player input.
        UIUtils.SetTimeout(Close, autoCloseTimeout, "LiveLostAnimationAutoClose");
    }

    public static void ShowPopup(LostCondition lostCondition, System.Action onClose = null)
    {
        bool premium = Wealth.IsPremiumAccount();
        int lives = Wealth.Get(WealthType.LIVES);

        if (onClose == null)
        {
            // Default follow-up: replay when lives remain and the loss was not manual, otherwise
            // quit; a caller's onClose replaces both and is passed on to LoseLevelPopup.
            if (Wealth.IsLivesOk() && lostCondition != LostCondition.ManualLost)
            {
                ShowPopup(lostCondition, lives, premium, delegate
                {
                    LoseLevelPopup.ShowPopup(lostCondition, ScenesLogic.Replay);
                });
            }
            else
            {
                ShowPopup(lostCondition, lives, premium, delegate
                {
                    LoseLevelPopup.ShowPopup(lostCondition, ScenesLogic.QuitGame);
                });
            }
        }
        else
        {
            ShowPopup(lostCondition, lives, premium, delegate
            {
                LoseLevelPopup.ShowPopup(lostCondition, onClose);
            });
        }
    }
}
