/*
 * Pause popup for a running level: ShowPopup checks that the prefab exists, records the popup in
 * the static instance so other code can close it through CloseInstance, stores the close callback
 * and fills the popup from the level before animating it in. Both the menu and restart actions
 * close the popup first and then report a manual loss to the game logic, passing the follow-up
 * scene action.
 */
using UnityEngine; 

public class LevelPausePopup : IngamePopup
{
    public static LevelPausePopup instance;
    public UILabel missionLabel;
    public UI2DSprite unitTexture;

    LevelConfig currentLevel;

    public static void ShowPopup(LevelConfig level, System.Action onClose = null)
    {
        if (PrefabLibrary.PopupExists(typeof(LevelPausePopup)) == false)
        {
            Debug.LogError("Level pause popup not found!");
            return;
        }

        LevelPausePopup popup = PrefabLibrary.GetPreloadedPopup(typeof(LevelPausePopup)) as LevelPausePopup; 

        instance = popup;
        popup.onClose = onClose;
        popup.SetLevel(level);
        popup.StartAnimation();
    }

    void SetLevel(LevelConfig level)
    {
        currentLevel = level;
        missionLabel.text = level.GetShortTargetText();

        // The unit picture is optional in the prefab; the level race's monster kind picks which
        // small versus image is shown.
        if (unitTexture != null && currentLevel != null)
        {
            MonsterKind mk = Races.RaceMonster(currentLevel.GetRace());
            SetUnitTexture(unitTexture, mk);
        }
    }

    public void SetUnitTexture(UI2DSprite unitTexture, MonsterKind unitMonsterKind)
    {
        VersusImages.SetTexture(unitTexture, 
                                ref unitMonsterKind,
                                kind: VersusImageKind.Small);

        TweenPosition tw = unitTexture.GetComponent<TweenPosition>();

        // Rewinds the tween to its start and plays it again, so the picture slides in on every
        // show.
        if (tw != null)
        {
            tw.tweenFactor = 0f;
            tw.PlayForward();
            tw.enabled = true;
        }
    }

    public void ToMenu()
    {
        Close();
        if (LiveLostPopup.PopupExists())
        {
            if (currentLevel != null)
            {
                The.gameLogic.Lose(LostCondition.ManualLost, ScenesLogic.QuitGame);
            }
            else
            {
                The.gameLogic.Lose(LostCondition.ManualLost, ScenesLogic.QuitGame);
            }
        }
        else
        {
            The.gameLogic.Lose(LostCondition.ManualLost, ScenesLogic.QuitGame);
        }

    }

    /// <summary>
    /// Same manual-loss path as leaving to the menu, but with Replay as the continuation.
    /// </summary>
    public void RestartLevel()
    {
        Close();
        The.gameLogic.Lose(LostCondition.ManualLost, ScenesLogic.Replay);
    }

    public static void CloseInstance()
    {
        if (instance != null)
        {
            instance.Close();
        }
    }
}
