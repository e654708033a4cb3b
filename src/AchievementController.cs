/*
 * Keeps one persistent achievement helper per run: instance finds an existing one or creates a
 * DontDestroyOnLoad object, and Awake destroys later copies. Each achievement is reported to
 * Social once, guarded by an OptionController pref; event counts are summed into prefs, and scores
 * go to Social with a board id.
 */
using UnityEngine;

public class AchievementController : MonoBehaviour
{
	private static AchievementController s_Instance = null;
	public static AchievementController instance
	{
		get {
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(AchievementController)) as AchievementController;

				if (s_Instance == null)
				{
					GameObject obj = new GameObject("_AchievementController");
					DontDestroyOnLoad(obj);
					s_Instance = obj.AddComponent(typeof(AchievementController)) as AchievementController;
				}
			}
			return s_Instance;
		}
	}

	void Awake()
	{
		if (s_Instance == null)
		{
			s_Instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else
		Destroy(this.gameObject);
	}

	public void RegisterAch(GlobalInts ach)
	{
		// A pref of 0 means not yet reported; the pref is set to 1 before the report, so a second
		// call skips even before the callback runs.
		if (OptionController.instance.getPref(ach, 0) == 0)
		{
			OptionController.instance.setPref(ach, 1);
			Social.ReportProgress(ach.ToString(), 100.0, (bool success) => {
				Debug.Log("achievement " + ach + " reported " + success);
			});
		}
	}

	public void RegisterAch(Events ev)
	{
		// Events other than these four change nothing.
		switch (ev)
		{
			case Events.Die:
				OptionController.instance.addPref(GlobalInts.CountDies, 1);
				break;
			case Events.Win:
				OptionController.instance.addPref(GlobalInts.CountWins, 1);
				break;
			case Events.Undo:
				OptionController.instance.addPref(GlobalInts.CountUndos, 1);
				break;
			case Events.Star:
				OptionController.instance.addPref(GlobalInts.CountStars, 1);
				break;
		}
	}

	public void ReportScore(int score, string board)
	{
		Social.ReportScore(score, board, (bool success) => {
			Debug.Log("score " + score + " to " + board + " reported " + success);
		});
	}
}
