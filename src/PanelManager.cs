/*
 * Shows one UI page at a time from Panels, with popups toggled on their own. Pages and popups are
 * looked up by id in the list Scenes fills; Start opens StartPanel, and opening MainP checks
 * whether a day has passed since the last daily prize.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PanelManager : MonoBehaviour
{
	private static PanelManager s_Instance = null;
	public static PanelManager instance
	{
		get {
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(PanelManager)) as PanelManager;

				if (s_Instance == null)
				{
					GameObject obj = new GameObject("PanelManager");
					s_Instance = obj.AddComponent(typeof(PanelManager)) as PanelManager;
				}
			}
			return s_Instance;
		}
	}

	void Awake()
	{
		// Only the first instance claims the static slot; later ones stay alive, and the object
		// the getter creates is not kept across scene loads.
		if (s_Instance == null)
			s_Instance = this;
	}

	public List<SimplePanel> Panels = new List<SimplePanel>();
	public PanelsList StartPanel;

	private SimplePanel curPanel;

	void Start()
	{
		if (StartPanel != PanelsList.None)
			ActivatePanel(StartPanel);
	}

	SimplePanel FindPanel(PanelsList p)
	{
		// Find returns the first match, so a repeated id resolves to the earlier panel.
		return Panels.Find(x => x.PanelId == p);
	}

	SimplePanel FindPopup(PanelsListPOPUP p)
	{
		return Panels.Find(x => x.PopupId == p);
	}

	public void ActivatePanel(PanelsList p)
	{
		// An unknown id logs an error and leaves the current page showing.
		SimplePanel panel = FindPanel(p);
		if (panel == null)
		{
			Debug.LogError("No panel " + p);
			return;
		}
		// The old page is deactivated before the new one is shown; curPanel tracks pages only, not
		// popups.
		if (curPanel != null)
		{
			curPanel.CustomDeActivate();
			curPanel.gameObject.SetActive(false);
		}
		curPanel = panel;
		panel.gameObject.SetActive(true);
		panel.CustomActivate();

		if (p == PanelsList.MainP)
		{
			// Seconds since the Unix epoch; 86400 is one day, so a TimeLastDayPrize of 0 opens the
			// prize popup on the first MainP visit.
			System.TimeSpan t = System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0);
			if ((int)t.TotalSeconds - OptionController.instance.getPref(GlobalInts.TimeLastDayPrize, 0) >= 86400)
				ManagePOPUPPanel(PanelsListPOPUP.DailyPrize, true);
		}
	}

	public void ManagePOPUPPanel(PanelsListPOPUP p, bool show)
	{
		SimplePanel popup = FindPopup(p);
		if (popup == null)
		{
			Debug.LogError("No popup " + p);
			return;
		}
		if (show)
		{
			popup.gameObject.SetActive(true);
			popup.CustomActivate();
		}
		else
		{
			popup.CustomDeActivate();
			popup.gameObject.SetActive(false);
		}
	}

	public IEnumerator LoadSceneAsync(string name)
	{
		// The loading page is shown only when one is registered.
		if (FindPanel(PanelsList.LoadingLevelP) != null)
			ActivatePanel(PanelsList.LoadingLevelP);
		yield return Application.LoadLevelAsync(name);
	}
}
