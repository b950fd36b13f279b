/*
 * Ties a store button to one gold pack: SetPack stores the pack and its owning popup, and a click
 * converts rubies into that pack's gold, then either shows the amount received or runs the popup's
 * onConvert callback before closing the popup.
 */
using UnityEngine;

public class BuyGoldButton : SimpleButton
{
    GoldPackConfig pack;
    BuyGoldBigScreenNew parentPopup;

    public void SetPack(BuyGoldBigScreenNew buyGoldBigScreenNew, GoldPackConfig newPack)
    {
        parentPopup = buyGoldBigScreenNew;
        pack = newPack;
    }

    void OnClick()
    {
        // Clicks before SetPack has supplied a pack do nothing.
        if (pack != null)
        {
            BuyGoldForRubies(pack.Pack);
        }
    }

    private void BuyGoldForRubies(GoldPack goldKey)
    {
        if (Integration.ConvertRubiesToGold(goldKey))
        {           
            if (parentPopup.onConvert == null)
            {
                SmallItemPopup.ShowPopup("gold-icon", string.Format(Localization.Get("GotGold"),RubySetup.GoldExchangeRatesDict[goldKey].Gold), parentPopup.Close);                
            }
            else
            {
                parentPopup.onConvert();
                parentPopup.Close();
            }
        }
        else
        {
            BuyScreenNew.ShowPopup(null);
        }        
    }
}
