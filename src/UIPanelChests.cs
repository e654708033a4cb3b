/*
 * Hides coin rewards of 100, 50, 75 and 25 in four random chest buttons when the panel activates.
 * Only the first chest click is accepted. That click starts the flying-gold effect for the clicked
 * chest's coins, stops every chest's animation and reveals all rewards, and stores the current
 * Unix time under TimeLastDayPrize. ClickOnChest returns true for that click and false for any
 * later one.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPanelChests : SimplePanel
{
    public Transform ChestGrid;
    public GameObject FlyGoldPrefab;
    List<GameObject> Chests = new List<GameObject>();

    bool myClick = true;
    public override void CustomActivate()
    {
        // Pool of chest indices. Each reward removes its pick from the pool, so the four rewards
        // land in four different chests. ChestGrid needs at least four children.
        List<int> RandNum = new List<int>() { 0, 1, 2, 3 };
        for (int i = 0; i < ChestGrid.childCount; i++)
        {
            Chests.Add(ChestGrid.GetChild(i).gameObject);
        }
        // Random.Range with int arguments excludes the upper bound, so pick always indexes an
        // entry still in the pool.
        int pick = Random.Range(0, RandNum.Count);
        Chests[RandNum[pick]].GetComponent<UIChestButton>().coins = 100;
        RandNum.RemoveAt(pick);

        pick = Random.Range(0, RandNum.Count);
        Chests[RandNum[pick]].GetComponent<UIChestButton>().coins = 50;
        RandNum.RemoveAt(pick);
        pick = Random.Range(0, RandNum.Count);
        Chests[RandNum[pick]].GetComponent<UIChestButton>().coins = 75;
        RandNum.RemoveAt(pick);
        pick = Random.Range(0, RandNum.Count);
        Chests[RandNum[pick]].GetComponent<UIChestButton>().coins = 25;
        RandNum.RemoveAt(pick);
    }
    public bool ClickOnChest(int coins, Vector3 vecObj)
    {
        // myClick is only ever set to false, so only the first call per instance pays out.
        if (myClick)
        {
            myClick = false;
            FlyGoldPrefab.SetActive(true);
            FlyGoldPrefab.GetComponent<UIFlyGold>().FlyRun(coins, vecObj);
            foreach (GameObject g in Chests)
            {
                UIChestButton ch = g.GetComponent<UIChestButton>();
                ch.StopAnim = true;
                ch.UnHideReward();
            }
            // Seconds elapsed since 1970-01-01 UTC, truncated to int before being stored.
            System.TimeSpan t = System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0);
            OptionController.instance.setPref(GlobalInts.TimeLastDayPrize, (int)t.TotalSeconds);
            return true;
        }
        return false;
    }
}
