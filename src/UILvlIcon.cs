using System;
using UnityEngine;

public class UILvlIcon : MonoBehaviour
{
	void OnEnable()
	{
		this.UpdateParam();
	}

	public void UpdateParam()
	{
		this.SetParam(this._chap, this._lvl);
	}

	public void SetParam(int chap, int lvl)
	{
		this._chap = chap;
		this._lvl = lvl;
		string text = "ch_" + chap + "_" + lvl;
		if (this.BG_To_Rotate == null)
		{
			return;
		}
		// Adds a random multiple of 10 degrees (0 to 170) on every call, so repeated refreshes
		// keep turning the background further.
		this.BG_To_Rotate.transform.localRotation *= Quaternion.Euler(0f, 0f, (float)(UnityEngine.Random.Range(0, 18) * 10));
		// Level 1 of chapter 1 is open from the start; every later level is unlocked by a win.
		int pref = OptionController.instance.getPref(text, (text == "ch_1_1") ? 1 : 0);
		if (this.Label == null)
		{
			return;
		}
		this.Label.text = lvl.ToString();
		this.BGSprite.spriteName = Constants.BGBaseNames[chap];
		// Pref value 1 marks the level as unlocked; any other value shows the lock and clears the
		// scene to load.
		if (pref == 1)
		{
			this.Lock.SetActive(false);
			base.GetComponent<UISceneRun>().SceneName = text;
			int pref2 = OptionController.instance.getPref(text + "_s", 0);
			// Star counts outside 0 to 3 match no branch and leave the star objects as they were.
			if (pref2 == 0)
			{
				this.st_1.SetActive(false);
				this.st_2.SetActive(false);
				this.st_3.SetActive(false);
			}
			else if (pref2 == 1)
			{
				this.st_1.SetActive(true);
				this.st_2.SetActive(false);
				this.st_3.SetActive(false);
			}
			else if (pref2 == 2)
			{
				this.st_1.SetActive(true);
				this.st_2.SetActive(true);
				this.st_3.SetActive(false);
			}
			else if (pref2 == 3)
			{
				this.st_1.SetActive(true);
				this.st_2.SetActive(true);
				this.st_3.SetActive(true);
			}
		}
		else
		{
			base.GetComponent<UISceneRun>().SceneName = null;
			this.st_1.SetActive(false);
			this.st_2.SetActive(false);
			this.st_3.SetActive(false);
			this.Lock.SetActive(true);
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
