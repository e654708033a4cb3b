/*
 * Drives one level button. It stores the chapter and level and builds the preference key
 * "ch_<chap>_<lvl>". From saved preferences it either unlocks the button, pointing its UISceneRun
 * at that level and showing stars, or locks it. OnEnable reruns this with the stored values, so
 * the icon refreshes each time it becomes active.
 */
using System;
using UnityEngine;

public class UILvlIcon : MonoBehaviour
{
	void OnEnable()
	{
		UpdateParam();
	}

	public void UpdateParam()
	{
		SetParam(_chap, _lvl);
	}

	public void SetParam(int chap, int lvl)
	{
		_chap = chap;
		_lvl = lvl;
		string levelName = "ch_" + chap + "_" + lvl;
		if (BG_To_Rotate == null)
		{
			return;
		}
		// Adds a random multiple of 10 degrees (0–170) to the current rotation, so the background
		// turns further on each refresh rather than being set to a fixed angle.
		BG_To_Rotate.transform.localRotation *= Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0, 18) * 10);
		// Level 1 of chapter 1 is open from the start; every later level is unlocked by a win.
		int unlocked = OptionController.instance.getPref(levelName, (levelName == "ch_1_1") ? 1 : 0);
		if (Label == null)
		{
			return;
		}
		Label.text = lvl.ToString();
		BGSprite.spriteName = Constants.BGBaseNames[chap];
		if (unlocked == 1)
		{
			Lock.SetActive(false);
			GetComponent<UISceneRun>().SceneName = levelName;
			// The star count is stored under the level key plus "_s". A value outside 0–3 leaves
			// the star objects as they were.
			int stars = OptionController.instance.getPref(levelName + "_s", 0);
			if (stars == 0)
			{
				st_1.SetActive(false);
				st_2.SetActive(false);
				st_3.SetActive(false);
			}
			else if (stars == 1)
			{
				st_1.SetActive(true);
				st_2.SetActive(false);
				st_3.SetActive(false);
			}
			else if (stars == 2)
			{
				st_1.SetActive(true);
				st_2.SetActive(true);
				st_3.SetActive(false);
			}
			else if (stars == 3)
			{
				st_1.SetActive(true);
				st_2.SetActive(true);
				st_3.SetActive(true);
			}
		}
		else
		{
			GetComponent<UISceneRun>().SceneName = null;
			st_1.SetActive(false);
			st_2.SetActive(false);
			st_3.SetActive(false);
			Lock.SetActive(true);
		}
	}

	public GameObject Lock;

	public UISprite BG_To_Rotate;

	public UILabel Label;

	public GameObject st_1;

	public GameObject st_2;

	public GameObject st_3;

	public UISprite BGSprite;

	public int _chap;

	public int _lvl;
}
