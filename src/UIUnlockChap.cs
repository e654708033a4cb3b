/*
 * Chapter unlock button priced from Constants.PriceUnlock. If the "unlock_N" pref is 0 and
 * NumUnlock is above 0, Start shows the price. Otherwise it hides HideObject. A click with enough
 * coins deducts the price and sets the unlock pref to 1. It also plays the unlock sound, logs an
 * UnlockStage event with the unlock number and price, and hides HideObject. Otherwise the click
 * opens the BuyPro popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIUnlockChap : MonoBehaviour {

    public int NumUnlock;
    public UILabel PriceLabel;
    public GameObject HideObject;

    int Price;

	
	void Start () {
        // Price is set only in this branch. When the chapter is already unlocked, or NumUnlock is
        // 0, it keeps its default of 0.
        if(OptionController.instance.getPref("unlock_"+NumUnlock.ToString(),0)==0 && NumUnlock>0)
        {
            Price = Constants.PriceUnlock[NumUnlock];
            PriceLabel.text = Price.ToString();
        }
        else
        {
            HideObject.SetActive(false);
        }
	}

    void OnClick()
    {
        if (enabled)
        {
            int CurCoins = OptionController.instance.getPref(GlobalInts.Coins);
            // Coins are read, reduced and written back through OptionController, so the balance is
            // updated only when it covers the price.
            if (CurCoins >= Price)
            {
                CurCoins -= Price;
                AudioController.Play(SoundList.Unlock.ToString());
                OptionController.instance.setPref(GlobalInts.Coins, CurCoins);
                OptionController.instance.setPref("unlock_" + NumUnlock.ToString(), 1);
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters["unlock"] = NumUnlock.ToString();
                parameters["price"] = Price.ToString();
                MyFlurryManager.instance.logEvent(Events.UnlockStage.ToString(), parameters, true);
                HideObject.SetActive(false);
            }
            else
            {
                PanelManager.instance.ManagePOPUPPanel(PanelsListPOPUP.BuyPro, true);
            }
        }
    }
}
