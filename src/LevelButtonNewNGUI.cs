/*
 * Renders one level button on the campaign map. SetLevelIndex looks up the level, fills the number
 * label and stars, and picks a visual state from progress. SetSprite applies that state by setting
 * the icon sprite and by showing or hiding the stars, label, current marker, lock and optional
 * textures, and by turning the button on or off. A click opens the difficulty selector, and
 * FlyAway and FlyIn slide the button off screen and back, refreshing its content in between.
 */
using System;
using UnityEngine;

public class LevelButtonNewNGUI : LevelButtonNew
{
    private const string LevelMapDone = "level-map-done";
    private const string LevelMapLocked = "level-map-locked";
    private const string LevelMapCurrent = "level-map-current";
    private const string LevelMapRequirements = "level-map-locked";
    private const string LevelMapHidden = "level-map-hidden";

    public UISprite icon;
    public UILabel levelLabel;
    public UISprite stars;
    public GameObject lockedObject;

    private void OnClick()
    {
        GuiBase.TryShowDifficultySelectorPopup(CampaignLevelIndex.ConvertLevelConfig(currentLevel), false);
    }

    private void DisableStars()
    {
        NGUITools.SetActiveSelf(stars.gameObject, false);
    }

    private void EnableStars()
    {
        NGUITools.SetActiveSelf(stars.gameObject, true);
    }

    private void DisableCurrentObject()
    {
        NGUITools.SetActiveSelf(currentGameObject, false);
    }

    private void EnableCurrentObject()
    {
        NGUITools.SetActiveSelf(currentGameObject, true);
    }

    private void DisableLockedObject()
    {
        NGUITools.SetActiveSelf(lockedObject, false);
    }

    private void EnableLockedObject()
    {
        NGUITools.SetActiveSelf(lockedObject, true);
    }

    private void DisableLabel()
    {
        NGUITools.SetActiveSelf(levelLabel.gameObject, false);
    }

    private void EnableLabel()
    {
        NGUITools.SetActiveSelf(levelLabel.gameObject, true);
    }

    internal override void SetLevelIndex(int index)
    {
        // Both textures are hidden first, so only the state chosen below can turn one back on.
        if (textureOnActive != null)
        {
            NGUITools.SetActiveSelf(textureOnActive, false);
        }

        if (textureOnCompleted != null)
        {
            NGUITools.SetActiveSelf(textureOnCompleted, false);
        }

        levelIndex = index;
        currentLevel = CampaignConfig.GetCampaign(campaign).GetLevelByIndex(levelIndex, false);
        // A missing level shows the hidden sprite and returns before the label and stars are
        // touched.
        if (currentLevel == null)
        {
            SetSprite(LevelSprite.Hidden);
            return;
        }
        levelLabel.text = currentLevel.IndexTotal.ToString();
        StarsWidget.SetStarCount(currentLevel, stars);

        EnableLabel();

        // Only sub-level 0 shows a real state, and any other index is hidden, which also disables
        // the label enabled just above.
        if (subLevelIndex == 0)
        {
            // The order of checks matters: a current level wins over completed or unlocked, and
            // requirements-not-met is checked before the plain locked fallback.
            if (ProgressLogic.IsLevelCurrent(currentLevel))
            {
                SetSprite(LevelSprite.LevelMapCurrent);
            }
            else if (ProgressLogic.IsLevelCompleted(currentLevel) || ProgressLogic.IsLevelUnlocked(currentLevel))
            {
                SetSprite(LevelSprite.LevelMapDone);
            }
            else if (ProgressLogic.GetLevelUnlockState(currentLevel) == UnlockState.RequirementsNotMet)
            {
                SetSprite(LevelSprite.LevelMapRequirements);
            }
            else
            {
                SetSprite(LevelSprite.LevelMapLocked);
            }
        }
        else
        {
            SetSprite(LevelSprite.Hidden);
        }
    }

    private void EnableButton()
    {
        transform.SetEnabled(true);
    }

    private void DisableButton()
    {
        transform.SetEnabled(false);
    }

    private void SetSprite(LevelSprite levelSprite)
    {
        switch (levelSprite)
        {
            case LevelSprite.LevelMapDone:
                NGUITools.SetActiveSelf(icon.gameObject, true);
                icon.gameObject.SetSpriteName(LevelMapDone);
                icon.MakePixelPerfect();
                // Where a completed texture exists, showing it makes the map rebuild its collider
                // and resize, and the locked and requirements cases do the same.
                if (textureOnCompleted != null)
                {
                    NGUITools.SetActiveSelf(textureOnCompleted, true);
                    CampaignMapUnity.GetInstance().SetCollider();
                    CampaignMapUnity.GetInstance().Resize();
                }
                EnableStars();
                EnableLabel();
                DisableCurrentObject();
                DisableLockedObject();
                EnableButton();
                break;
            case LevelSprite.LevelMapCurrent:
                NGUITools.SetActiveSelf(icon.gameObject, true);
                icon.gameObject.SetSpriteName(LevelMapCurrent);
                icon.MakePixelPerfect();
                DisableStars();
                EnableLabel();

                if (textureOnActive != null)
                {
                    NGUITools.SetActiveSelf(textureOnActive, true);
                }

                AutoFocusButton.Set(gameObject);
                EnableCurrentObject();
                DisableLockedObject();
                EnableButton();
                break;
            case LevelSprite.LevelMapLocked:
                NGUITools.SetActiveSelf(icon.gameObject, true);
                icon.gameObject.SetSpriteName(LevelMapLocked);
                icon.MakePixelPerfect();
                if (textureOnCompleted != null)
                {
                    NGUITools.SetActiveSelf(textureOnCompleted, true);
                    CampaignMapUnity.GetInstance().SetCollider();
                    CampaignMapUnity.GetInstance().Resize();
                }
                DisableStars();
                DisableLabel();
                DisableCurrentObject();
                EnableLockedObject();
                DisableButton();
                break;
            // Uses the same locked sprite and lock object as the locked case but keeps the stars,
            // label and button enabled, so the level can still be clicked.
            case LevelSprite.LevelMapRequirements:
                NGUITools.SetActiveSelf(icon.gameObject, true);
                icon.gameObject.SetSpriteName(LevelMapLocked);
                icon.MakePixelPerfect();
                if (textureOnCompleted != null)
                {
                    NGUITools.SetActiveSelf(textureOnCompleted, true);
                    CampaignMapUnity.GetInstance().SetCollider();
                    CampaignMapUnity.GetInstance().Resize();
                }
                EnableStars();
                EnableLabel();
                DisableCurrentObject();
                EnableLockedObject();
                EnableButton();
                break;
            // The icon stays active with the hidden sprite, while every other part is turned off
            // and the button is disabled.
            case LevelSprite.Hidden:
                NGUITools.SetActiveSelf(icon.gameObject, true);
                icon.gameObject.SetSpriteName(LevelMapHidden);
                icon.MakePixelPerfect();
                DisableCurrentObject();
                DisableLockedObject();
                DisableStars();
                DisableLabel();
                DisableButton();
                break;
        }
    }

    public void FlyAway(Vector3 pos, bool side = true)
    {
        // The duration is 0.5 times a random factor from 0.7 to 1.5, which gives 0.35 to 0.75
        // seconds, so buttons flying together are staggered.
        float failAnimationTime = 0.5f * UnityEngine.Random.Range(0.7f, 1.5f);
        int sideToSlide = 1000;
        // With side true the button exits to x = -1000, and FlyIn with the same side enters from x
        // = 1000, so the button crosses the screen in one direction.
        if (side)
        {
            sideToSlide = -1000;
        }
        TweenPosition t = TweenPosition.Begin(gameObject, failAnimationTime, new Vector3(sideToSlide, pos.y, pos.z));
        t.method = UITweener.Method.EaseIn;
        t.onFinished.Clear();
        // When the exit tween finishes, this one-shot callback chains into FlyIn with the same
        // target and side.
        EventDelegate.Set(t.onFinished, delegate { FlyIn(pos, side); }, true);

    }

    public void FlyIn(Vector3 pos, bool side = true)
    {
        // The content is refreshed while the button is off screen, using the indices stored by
        // PreSetCampaignAndLevelIndex.
        SetCampaignAndLevelIndex(campaign, levelIndex, subLevelIndex);
        float failAnimationTime = 0.5f * UnityEngine.Random.Range(0.7f, 1f);
        TweenPosition t = TweenPosition.Begin(gameObject, failAnimationTime, pos);
        int sideToSlide = -1000;
        if (side)
        {
            sideToSlide = 1000;
        }
        // Begin starts from the current position, so from is overwritten with the edge opposite to
        // FlyAway's exit.
        t.from = new Vector3(sideToSlide, pos.y, pos.z);
        t.method = UITweener.Method.EaseOut;
        // Begin reuses the tween on this object, and clearing leaves no earlier completion
        // callback on it.
        t.onFinished.Clear();
    }

    /// <summary>
    /// Stores only the campaign and indices, and the visuals change when FlyIn calls
    /// SetCampaignAndLevelIndex.
    /// </summary>
    public void PreSetCampaignAndLevelIndex(Campaign newCampaign, int newLevelIndex, int newSubLevelIndex)
    {
        campaign = newCampaign;
        levelIndex = newLevelIndex;
        subLevelIndex = newSubLevelIndex;
    }
}
