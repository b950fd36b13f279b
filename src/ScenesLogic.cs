/*
 * Routes all scene changes and the game's quit, replay, next and previous level actions. Before a
 * load, The.nextLevel, The.gameKind and sometimes The.progress are set, and the loaded scene then
 * reads them. Each action branches on The.gameKind, so editor, random server level, dev and
 * campaign play each lead to a different scene or popup. Most loads go through PreloadScreen.
 * LoadScene runs its own coroutine guarded by the loading flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public static class ScenesLogic
{
    /// <summary>
    /// Set while LoadSceneCoroutine runs; LoadScene refuses a second load while it is true.
    /// </summary>
    private static bool loading;

    
    /// <summary>
    /// The campaign of the last world map loaded through LoadWorldMapScene(Campaign); None means no
    /// map has been loaded yet.
    /// </summary>
    private static Campaign currentWorldmapCampaign 
    { 
        get; 
        set; 
    }

    public static void LoadLevel(LevelConfig levelToLoad)
    {
        The.nextLevel = levelToLoad;
        LoadGame();
    }

    /// <summary>
    /// The session runs on a fresh default save instead of the player's campaign progress.
    /// </summary>
    public static void LoadEditorLevel(LevelConfig levelToLoad)
    {
        The.nextLevel = levelToLoad;
        The.gameKind = GameKind.Editor;
        The.progress = Progress.CreateDefaultSave();
        LoadGame();
    }

    public static void LoadRandomServerLevel(LevelConfig levelToLoad)
    {
        The.nextLevel = levelToLoad;
        The.gameKind = GameKind.RandomServerLevel;
        The.progress = Progress.CreateDefaultSave();
        LoadGame();
    }

    /// <summary>
    /// Progress is nulled before OnlineSaves.Reinit and the menu load; until it is set again,
    /// ProgressLogic queries that check The.progress return their empty defaults.
    /// </summary>
    public static void SetCampaignGameType()
    {
        The.gameKind = GameKind.Campaign;
        The.progress = null;
		OnlineSaves.Reinit();
        LoadMenu();
    }

    public static void LoadMenu()
    {
        PreloadScreen.Load((int)Scenes.Menu, null, MainMenuUi.SetProgress,Integration.instance);
    }

    /// <summary>
    /// Requires The.nextLevel to be set first; every public caller in this class sets it just
    /// before.
    /// </summary>
    private static void LoadGame()
    {
        PreloadScreen.Load(The.nextLevel.GetScene(), null, MainMenuUi.SetProgress, Integration.instance);
    }

    public static void LoadEditor()
    {
        LoadScene(MainMenuUi.SetProgress, Integration.instance, null, (int)Scenes.Editor);
    }

    public static void LoadWorldMapScene()
    {
        Campaign currentMax = ProgressLogic.GetMaxUnlockedCampaign();
        LoadWorldMapScene(currentMax);
    }

    /// <summary>
    /// Falls back to the max unlocked campaign and stores it when no world map campaign has been
    /// recorded.
    /// </summary>
    public static Campaign GetCurrentWorldmapCampaign()
    {
        if (currentWorldmapCampaign == Campaign.None)
        {
            Debug.LogWarning("currentWorldmapCampaign not found!");
            currentWorldmapCampaign = ProgressLogic.GetMaxUnlockedCampaign();
        }
        return currentWorldmapCampaign;
    }

    public static void LoadWorldMapScene(Campaign campaign)
    {
        currentWorldmapCampaign = campaign;
        int sceneIndex = GlobalLogic.GetWorldMapScene(campaign);
        Debug.Log("Loading worldmap for campaign:" + campaign + ". Scene: " + sceneIndex);
        PreloadScreen.Load(sceneIndex, null, MainMenuUi.SetProgress , Integration.instance);
    }

    /// <summary>
    /// The progress callback is reset to 0 even when the request is rejected; the MonoBehaviour
    /// only hosts the coroutine.
    /// </summary>
    public static void LoadScene(Action<float> setProgress, MonoBehaviour behaviour, string sceneName = null, int sceneIndex = -1)
    {
        setProgress(0f);
        if (!loading)
        {
            if (behaviour == null)
            {
                Debug.LogError("Run Integration.Init()");
            }
            behaviour.StartCoroutine(LoadSceneCoroutine(setProgress, sceneName, sceneIndex));
        }
        else
        {
            Debug.LogError("Already loading level " + sceneIndex);
        }
    }

    /// <summary>
    /// With allowSceneActivation off, Unity stops load progress at 0.9. The loop reports progress
    /// until then, then clears the flag, resets pause and allows activation.
    /// </summary>
    private static IEnumerator LoadSceneCoroutine(Action<float> setProgress, string scene = null, int sceneIndex = -1)
    {
        loading = true;
        var streaming = false;
        // Logged before the branch, even when loading by index with a null name.
        Debug.Log("Application.CanStreamedLevelBeLoaded(scene) = " + Application.CanStreamedLevelBeLoaded(scene));
        AsyncOperation async = null;
        if (scene != null)
        {
            async = Application.LoadLevelAsync(scene);
        }
        else
        {
            async = Application.LoadLevelAsync(sceneIndex);
        }
        if (async == null)
        {
            loading = false;
            yield break;
        }
        async.allowSceneActivation = false;
        while (async.progress < 0.9f) 
        {
            var normalizedProgress = async.progress;
            if (streaming)
            {
                normalizedProgress = Mathf.Lerp(0.75f, 1f, normalizedProgress);
            }
			
				setProgress(normalizedProgress);
            yield return null;
        }
        loading = false;
        async.allowSceneActivation = true;
        GlobalLogic.ResetPause();
        yield return async;
    }
    
    
    /// <summary>
    /// Editor sessions return to the editor, and random server levels restore campaign mode. Dev
    /// mode asks whether to restart or go to the map. Campaign play shows the world map popup, for
    /// the current level's campaign when known, unless already on the menu scene.
    /// </summary>
    public static void QuitGame()
    {
        switch (The.gameKind)
        {
            case GameKind.Editor:
                LoadEditor();
                return;
            case GameKind.RandomServerLevel:
                SetCampaignGameType();
                return;
            case GameKind.Dev:
                ConfirmPopup.ShowPopup("Level Lost! (Popup shown only for DEV mode) ", "Restart", Replay, () =>
                {
                    if (The.level == null)
                    {
                        WorldMapPopup.ShowPopup(LoadMenu);
                    }
                    else
                    {
                        WorldMapPopup.ShowPopup(The.level.Campaign, LoadMenu);
                    }
                });
                return;
            default:
                if (Application.loadedLevel != (int) Scenes.Menu)
                {
                    if (The.level == null)
                    {
                        WorldMapPopup.ShowPopup(LoadMenu);
                    }
                    else
                    {
                        WorldMapPopup.ShowPopup(The.level.Campaign, LoadMenu);
                    }
                }
                else
                {
                    Debug.LogWarning("Quitting from main menu!?");
                }
                return;
        }
    }

    /// <summary>
    /// Goes straight into the next level only for a player with no completed levels whose next
    /// level is the first; otherwise opens the world map for the max campaign.
    /// </summary>
    public static void LoadMapOrGame()
    {
        LevelConfig nextLevelConfig = ProgressLogic.GetNextUnlockedLevel();

        if (ProgressLogic.CanSkipMap(nextLevelConfig) && nextLevelConfig != null)
        {
            LoadLevel(nextLevelConfig);
        }
        else
        {
            ProgressLogic.StartMaxCampaign();
        }        
    }

    /// <summary>
    /// If the world map popup already exists this goes to the menu; otherwise it shows the popup
    /// and loads the world map scene.
    /// </summary>
    public static void LoadWorldMapSceneOrMenu()
    {
        if (WorldMapPopup.PopupExists())
        {
            LoadMenu();
        }
        else
        {
            WorldMapPopup.ShowPopup(null);
            LoadWorldMapScene();
        }        
    }

    /// <summary>
    /// Editor and random server levels reload The.nextLevel directly. Dev mode prefers the dev
    /// level and falls back to The.level. Campaign play goes through the difficulty selector.
    /// </summary>
    public static void Replay()
    {
        var showPopup = true;

        switch (The.gameKind)
        {
            case GameKind.Editor:
            case GameKind.RandomServerLevel:
                LoadLevel(The.nextLevel);
                return;
            case GameKind.Dev:
                LevelConfig c = The.gameLogic.DevLevel;
                if (c == null)
                {
                    Debug.LogError("DevLevel is null - using The.Level instead!");
                    c = The.level;
                }
                GuiBase.TryShowDifficultySelectorPopup(CampaignLevelIndex.ConvertLevelConfig(c), showPopup);
                return;
            default:
                GuiBase.TryShowDifficultySelectorPopup(CampaignLevelIndex.ConvertLevelConfig(The.level), showPopup);

                return;
        }
    }

    /// <summary>
    /// Editor returns to the editor; a random server session draws another random level with the
    /// same checked flag as the current one.
    /// </summary>
    public static void NextLevel()
    {
        var showPopup = true;

        switch (The.gameKind)
        {
            case GameKind.Editor:
                LoadEditor();
                return;
            case GameKind.RandomServerLevel:
                ServerLevels.PlayRandomLevel(ServerLevels.currentLevelIsChecked);
                return;
            default:
                GuiBase.TryShowDifficultySelectorPopup(CampaignLevelIndex.GetNextLevelConfig(The.level), showPopup);
                return;
        }
    }

    public static void PrevLevel()
    {
        var showPopup = true;

        switch (The.gameKind)
        {
            case GameKind.Editor:
                LoadEditor();
                return;
            case GameKind.RandomServerLevel:
                ServerLevels.PlayRandomLevel(ServerLevels.currentLevelIsChecked);
                return;
            default:
                GuiBase.TryShowDifficultySelectorPopup(CampaignLevelIndex.GetPrevLevelConfig(The.level), showPopup);

                return;
        }
    }

    /// <summary>
    /// An unchecked random level is only started after the player confirms the warning popup.
    /// </summary>
    public static void LoadUnCheckedLevelButton()
    {
        ConfirmPopup.ShowPopup(Localization.Get("CheckLevelWarning"), Localization.Get("CheckLevelWarningButton"),
            () => ServerLevels.PlayRandomLevel(false), null);
    }

    public static void LoadCheckedLevelButton()
    {
        ServerLevels.PlayRandomLevel(true);
    }

    public static void LoadEditorButton()
    {
        LoadEditor();
    }

    /// <summary>
    /// Passes the result on even when it is null, which happens if every unlocked level has 3 or
    /// more stars.
    /// </summary>
    public static void LoadIncompletedLevel()
    {
        var campaignLevelIndex = ProgressLogic.GetMinIncompleteUnlockedLevelAndCampaign();
        Debug.LogError("Should be last incompleted level with les than 3 stars:");
        Debug.Log(campaignLevelIndex);
        GuiBase.TryShowDifficultySelectorPopup(campaignLevelIndex, false);
    }

    /// <summary>
    /// Once the game is completed, this offers the first unlocked level under 3 stars, or the
    /// completed-game popup when there is none. Before that, it offers the highest unlocked level.
    /// </summary>
    public static void LoadNextUnlockedLevel()
    {
        if (ProgressLogic.IsGameCompleted())
        {
            var l = ProgressLogic.GetMinIncompleteUnlockedLevelAndCampaign();
            if (l != null)
            {
                GuiBase.TryShowDifficultySelectorPopup(l, false);
            }
            else
            {
                CompletedGamePopup.ShowPopup();
            }
        }
        else
        {
            var campaignLevelIndex = ProgressLogic.GetMaxUnlockedLevelAndCampaign();
            GuiBase.TryShowDifficultySelectorPopup(campaignLevelIndex, false);
        }

    }

    public static bool CanLoadEditor()
    {
        return Application.CanStreamedLevelBeLoaded((int)Scenes.Editor);
    }

    /// <summary>
    /// Compares the loaded scene's build index with the Scenes value cast to int.
    /// </summary>
    public static bool IsSceneLoaded(Scenes scene)
    {
        return Application.loadedLevel == (int)scene;
    }

    public static bool IsGameScene()
    {
        return IsSceneLoaded(Scenes.Game);
    }
	
    public static bool IsWorldMapScene()
    {
        return IsSceneLoaded(Scenes.WorldMap);
    }
	
    public static bool IsMainMenuScene()
    {
        return IsSceneLoaded(Scenes.Menu);
    }
}
