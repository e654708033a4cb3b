/*
 * On activation, clears the challenge level to -1 and adds 200 to ChallangeScore. Meanwhile,
 * Update counts the label up to 200, showing it with a plus sign.
 */
using UnityEngine;

public class UIPanelWinChallange : SimplePanel
{
    int CurCoins = 0;
    int opCoins = 0;
    public UILabel CoinsLabel;
    public override void CustomActivate()
    {
        opCoins = 200;
        OptionController.instance.setPref(GlobalInts.NumChallangeLevel, -1);
        OptionController.instance.addPref(GlobalInts.ChallangeScore, 200);
    }
    void Update()
    {
        // The step shrinks with the gap and is at least 1. It never exceeds the gap, so the label
        // stops exactly on the target.
        int Speed = Mathf.Abs(opCoins - CurCoins) / 40 + 1;
        if (CurCoins > opCoins)
        {
            CurCoins -= 1 * Speed;
        }
        if (CurCoins < opCoins)
        {
            CurCoins += 1 * Speed;
        }
        CoinsLabel.text = "+" + CurCoins.ToString();
    }
}
