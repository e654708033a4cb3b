/*
 * Reads one selection from each of two toggle groups. Only when both have one does it log two Vote
 * events, each with the group name and the chosen label text, and then run the attached
 * UIMenuButton's click with NeedPrefsInt turned off.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIBetaVote : MonoBehaviour {
	public Transform transformDif;
	public Transform transformInt;
	private UIToggle[] CheckBoxes;
	private UIToggle[] CheckBoxes1;

	
	
	
	void Start () 
	{
		// Toggles are collected once at start, so toggles added later are not seen.
		CheckBoxes = transformDif.GetComponentsInChildren<UIToggle>();
		CheckBoxes1 = transformInt.GetComponentsInChildren<UIToggle>();
	}
	
	void OnClick ()
	{

		bool Validation = false, Validation1 =false;
		Dictionary <string, string> customParams = new Dictionary<string, string>();
		Dictionary <string, string> customParams1 = new Dictionary<string, string>();
		
		foreach (UIToggle chkBox in CheckBoxes) 
		{
			// If several toggles are on, the last one found overwrites the values.
			if (chkBox.value)
			{
				customParams["name"] = BetaVote.Dificult.ToString();
				customParams["val"] =  chkBox.GetComponentInChildren<UILabel>().text;
				Validation = true;
			}
		}

		foreach (UIToggle chkBox in CheckBoxes1) 
		{
			if (chkBox.value)
			{
				customParams1["name"] = BetaVote.Interest.ToString();
				customParams1["val"] =  chkBox.GetComponentInChildren<UILabel>().text;
				Validation1 = true;
			}
		}

		if (Validation && Validation1) 
		{
			GameController.instance.LevelEventLog (Events.Vote, customParams);
			GameController.instance.LevelEventLog (Events.Vote, customParams1);
			UIMenuButton btn = gameObject.GetComponent <UIMenuButton>();
			btn.NeedPrefsInt = false;
			btn.OnClick();
		}

	}

}
