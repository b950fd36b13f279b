/*
 * Shows a ruby exchange popup whose button converts rubies through
 * Integration.ConvertRubiesToStars. ShowPopup sets no ruby count, so rubiesExchange and the labels
 * keep whatever the last SetGold or SetRubies call left, which is zero on a fresh instance. After
 * a successful conversion the click handler either shows a confirmation built from rubiesExchange
 * and the gold ratio or runs onConvert, closing the popup in both cases. On failure it opens
 * BuyScreenNew.
 */
using System;
using UnityEngine;

public class BuyStarsPopup : IngamePopup 
{
    public GameObject exchangeButton;

    public UILabel rubyCount;
    public UILabel goldCount;

    public UIWidget window;
    public UILabel descr;
    public UILabel ButtonLabel;
    public UISprite ButtonBack;

    public Action onConvert;
    
    int rubiesExchange;
    int goldExchange;

    public static bool PopupExists()
    {
        return PrefabLibrary.PopupExists(typeof(BuyStarsPopup));
    }

    public static void ShowPopup(Action onClose = null, Action onConvert = null)
    {
        if (PopupExists())
        {
            var popup = PrefabLibrary.GetPreloadedPopup(typeof(BuyStarsPopup)) as BuyStarsPopup;
            popup.StartAnimation();
            popup.onClose = onClose;
            // onConvert is assigned here, after any labels were built, so the button text reflects
            // it only when SetRubies runs afterward.
            popup.onConvert = onConvert;
        }
        else
        {
            UnityEngine.Debug.Log("BuyScreenNew not found!");
        }                
    }

    protected override void ManualStart()
    {
        InitButtons();
    }

    void SetLabels()
    {
        rubyCount.text = rubiesExchange + " [ruby]";
        goldCount.text = goldExchange + " [gold]";

        if (onConvert == null)
        {
            UIUtils.Localize(ButtonLabel, "ExchangeRubies");
            LabelSizeListener.SetButtonSize(ButtonBack,ButtonLabel, 40, 16);           
        }
        else
        {
            UIUtils.Localize(ButtonLabel, "ExchangeRubiesAndBuy");
            LabelSizeListener.SetButtonSize(ButtonBack, ButtonLabel, 40, 16);
        }        
    }

    public void SetRubies(int rubies)
    {
        rubiesExchange = rubies;
        goldExchange = rubiesExchange * RubySetup.RubiesToGoldRatio;
        
        SetLabels();
    }

    internal void SetDescrKey(string descrKey)
    {
        if (string.IsNullOrEmpty(descrKey))
        {
            NGUITools.SetActiveSelf(descr.gameObject, false);
            window.height = 280;
        }
        else
        {
            NGUITools.SetActiveSelf(descr.gameObject, true);
            UIUtils.Localize(descr, "YouNeedMoreGoldDescr2");  
            window.height = 500;
        }
    }

    public void SetGold(int goldPrice)
    {
        // A shortfall of zero or less is raised to 1, so at least one ruby is offered when the
        // ratio is positive.
        var goldNeeded = Math.Max(1, goldPrice - ProgressLogic.GetCurrentGold());

        // With a ratio of 10, a shortfall of 91 gives ceil(9.1) = 10 rubies, and SetRubies stores
        // 100 in goldExchange.
        SetRubies(Mathf.CeilToInt(goldNeeded * 1f / RubySetup.RubiesToGoldRatio));
    }

    void InitButtons(Action action = null)
    {
        UIEventListener.Get(exchangeButton).onClick = go =>
        {
            // rubiesExchange is whatever SetRubies last stored. On success, the callback branch
            // closes this popup right away, while the other branch waits for the confirmation to
            // close.
            if (Integration.ConvertRubiesToStars(rubiesExchange))
            {
                if (onConvert == null)
                {
                    SmallItemPopup.ShowPopup("gold-icon", string.Format(Localization.Get("GotGold"), rubiesExchange * RubySetup.RubiesToGoldRatio), () =>
                    {
                        Close();

                        if (action != null)
                        {
                            action();
                        }
                    });
                }
                else
                {
                    onConvert();
                    Close();

                    if (action != null)
                    {
                        action();
                    }
                }
            }
            else
            {
                BuyScreenNew.ShowPopup(null);
            }
        };
    }
}
