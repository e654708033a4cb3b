/*
 * On activation, clears the challenge level to -1 and subtracts 500 from ChallangeScore.
 * Meanwhile, Update counts the label up to 500, showing it with a minus sign.
 */
using UnityEngine;

public class UIPanelLoseChallange : SimplePanel
{
    public UILabel CoinsLabel;
    int CurCoins = 0;
    int opCoins = 0;
    public override void CustomActivate()
    {
        opCoins = 500;
        OptionController.instance.setPref(GlobalInts.NumChallangeLevel, -1);
        OptionController.instance.addPref(GlobalInts.ChallangeScore, -500);
    }

    void Update()
    {
        // The step is the gap divided by 40, plus 1. It is never larger than the gap, so the count
        // never overshoots. For example, a gap of 500 gives 13 and a gap of 39 gives 1.
        int Speed = Mathf.Abs(opCoins - CurCoins) / 40+1;
        if (CurCoins > opCoins)
        {
            CurCoins -= 1 * Speed;
        }
        if (CurCoins < opCoins)
        {
            CurCoins += 1 * Speed;
        }
        CoinsLabel.text = "-"+CurCoins.ToString();
    }
}
