/*
 * Offers to exchange just enough rubies to cover the gold a purchase still lacks. ShowPopup stores
 * onConvert before calling SetGold, because SetGold leads to SetLabels, which picks the button
 * text from onConvert. The click handler, wired in ManualStart, converts rubiesExchange and then
 * either confirms the gold or runs onConvert, closing the popup either way. A failed conversion
 * opens BuyScreenNew instead.
 */
using System;
using UnityEngine;

public class BuyGoldScreenNew : IngamePopup 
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
        return PrefabLibrary.PopupExists(typeof(BuyGoldScreenNew));
    }

    public static void ShowPopup(int gold = 1, string descrKey = null, Action onClose = null, Action onConvert = null)
    {
        if (PopupExists())
        {
            var popup = PrefabLibrary.GetPreloadedPopup(typeof(BuyGoldScreenNew)) as BuyGoldScreenNew;
            popup.onConvert = onConvert;
            popup.SetGold(gold);
            popup.SetDescrKey(descrKey);
            popup.StartAnimation();
            popup.onClose = onClose;
        }
        else
        {
            UnityEngine.Debug.Log("BuyGoldScreenNew not found!");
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
        // Without a key the description is hidden and the window uses the short height; a
        // non-empty key shows the description at the taller height.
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
        // Max raises a shortfall of zero or less to 1, so the offer never drops to zero even when
        // the player already has enough gold.
        var goldNeeded = Math.Max(1, goldPrice - ProgressLogic.GetCurrentGold());

        // Rounding up makes the exchange cover the whole shortfall: with a ratio of 10, a
        // shortfall of 155 gives ceil(15.5) = 16 rubies, which SetRubies turns into 160 gold.
        SetRubies(Mathf.CeilToInt(goldNeeded * 1f / RubySetup.RubiesToGoldRatio));
    }

    void InitButtons(Action action = null)
    {
        UIEventListener.Get(exchangeButton).onClick = go =>
        {
            if (Integration.ConvertRubies(rubiesExchange))
            {
                if (onConvert == null)
                {
                    // The amount shown is recomputed from rubiesExchange, so it matches
                    // goldExchange, and this popup closes only once the confirmation closes.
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
