/*
 * Turns every object in CloudList on when the main menu panel activates and off when it
 * deactivates.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPanelMainMenu : SimplePanel {

    public List<GameObject> CloudList;

    public override void CustomActivate()
    {
        foreach (GameObject g in CloudList)
        {
            g.SetActive(true);
        }
    }

    public override void CustomDeActivate()
    {
        foreach (GameObject g in CloudList)
        {
            g.SetActive(false);
        }
    }
}
