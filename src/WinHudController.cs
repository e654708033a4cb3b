/*
 * Settles rewards when a level is won. A first win adds 100 coins. Each star beyond the stored
 * best adds 50, and the best is raised. Earlier stars appear at once, while first-win coins and
 * new stars are revealed one after another through timed tweens that raise the label's target. The
 * method also registers achievements for finishing level 16 and for having three stars on all 16
 * levels of the chapter. It then unlocks the next level, or the first level of the next chapter.
 */
using UnityEngine;
using System.Collections.Generic;

public class WinHudController : SimplePanel
{
    public UILabel CoinsLabel;
    public List<GameObject> CurrentStars;
    int speed_bonus = 0;
    int curStars;

    int CurCoins = 0;
    int opCoins = 0;

    public override void CustomActivate()
    {
        CurCoins = 0;
        opCoins = 0;
        int NumStar = GameController.instance.Stars;
        int NumChap = GameController.instance.Chapter;
        int NumLvL = GameController.instance.Level;

        // The first-win key is the star key "ch_{chapter}_{level}_s" plus one more trailing
        // character, so the two flags are stored separately.
        string FirstWinLvlstr = "ch_" + NumChap.ToString() + "_" + NumLvL.ToString() + "_s" + "с";
        string StarLvlstr = "ch_" + NumChap.ToString() + "_" + NumLvL.ToString() + "_s";

        int FirstWinLvl = PlayerPrefs.GetInt(FirstWinLvlstr, 0);
        int StarLvl = PlayerPrefs.GetInt(StarLvlstr, 0);
        if (NumLvL == 16)
        {
            AchievementController.instance.RegisterAch(Constants.ChapsGI[NumChap - 1]);
        }
        // Reveals are spaced 1 second apart, starting at 0.1 s. For example, a first win with a
        // stored best of 1 and 3 stars earned shows +100 at 0.1 s, star 2 with +50 at 1.1 s and
        // star 3 with +50 at 2.1 s. That gives a label total and coin gain of 200.
        float PauseTime = 0.1f;

        if (FirstWinLvl == 0)
        {
            AddToCoin(100, PauseTime);
            PauseTime += 1f;
            OptionController.instance.addPref(GlobalInts.Coins, 100);
            OptionController.instance.setPref(FirstWinLvlstr, 1);
        }
        int indexStar = 0;
        foreach (GameObject g in CurrentStars)
        {
            // Stars below the stored best are shown immediately. Only stars earned beyond it are
            // scheduled.
            if (StarLvl > indexStar)
            {
                g.SetActive(true);
            }
            else
            {
                g.SetActive(false);
                if (NumStar > indexStar)
                {
                    ViewStar(g, PauseTime);
                    AddToCoin(50, PauseTime);
                    PauseTime += 1f;
                }
            }
            indexStar++;
        }
        // Coins and the stored best change only when the new star count beats it. Replaying with
        // equal or fewer stars adds nothing.
        if (StarLvl < NumStar)
        {
            OptionController.instance.addPref(GlobalInts.Coins, (NumStar - StarLvl) * 50);
            OptionController.instance.setPref(StarLvlstr, NumStar);
            StarLvl = NumStar;
        }
        bool GoldenStar = true;
        // Checks levels 1 to 16 of the chapter and stops at the first one with fewer than 3 stars.
        // This level's best has already been updated above.
        for(int i=1;i<=16;i++)
        {
            string StrStars="ch_" + NumChap.ToString() + "_" + i.ToString() + "_s";
            int NumStars = OptionController.instance.getPref(StrStars, 0);
            if (NumStars < 3)
            {
                GoldenStar = false;
                MYDebug.Log("NOOOOOOOOO Star in " + StrStars);
                break;
            }
        }
        if (GoldenStar)
        {
            MYDebug.Log("YESSSSSSSS");
            AchievementController.instance.RegisterAch(Constants.GoldenChapsGI[NumChap - 1]);
        }

        Debug.Log("next lvl access");
        // Level 16 is treated as the chapter's last level, so the unlock flag goes to level 1 of
        // the next chapter.
        if (NumLvL == 16)
        {
            PlayerPrefs.SetInt("ch_" + (NumChap + 1).ToString() + "_1", 1);
        }
        else
        {
            PlayerPrefs.SetInt("ch_" + NumChap.ToString() + "_" + (NumLvL + 1).ToString(), 1);
        }
    }

    void Update()
    {
        // The step is the gap divided by 40, plus 1. It never exceeds the gap, so the label
        // settles exactly on opCoins as each tween raises it.
        int Speed = Mathf.Abs(opCoins - CurCoins) / 40+1;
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

    public void AddToCoin(int CoinAdd, float pauseTime)
    {
        // The tween is given no properties to animate, so it acts only as a pauseTime delay before
        // its completion handler runs.
        AbstractGoTween t = Go.to(gameObject.transform, pauseTime, new GoTweenConfig().startPaused());
        t.setOnCompleteHandler(c =>
        {
            AddToLabel(CoinAdd);
        });
        t.play();
    }

    public void ViewStar(GameObject Star, float pauseTime)
    {
        // Same delay-only tween as AddToCoin. On completion, the private overload activates the
        // star.
        AbstractGoTween t = Go.to(gameObject.transform, pauseTime, new GoTweenConfig().startPaused());
        t.setOnCompleteHandler(c =>
        {
            ViewStar(Star);
        });
        t.play();
    }

    void ViewStar(GameObject Star)
    {
        Debug.Log("Starrr");
        Star.SetActive(true);
    }
    void AddToLabel(int CoinAdd)
    {
        opCoins += CoinAdd;
    }
}
