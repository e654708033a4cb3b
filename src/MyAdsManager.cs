/*
 * Persistent singleton built like AchievementController: instance finds or creates a
 * DontDestroyOnLoad object, and Awake destroys later copies. Init shows the ad banner only when
 * GameController's AdsBool is set and the ItsProVersion pref is not 1.
 */
using UnityEngine;

public class MyAdsManager : MonoBehaviour
{
	private static MyAdsManager s_Instance = null;
	public static MyAdsManager instance
	{
		get {
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(MyAdsManager)) as MyAdsManager;

				if (s_Instance == null)
				{
					GameObject obj = new GameObject("_MyAdsManager");
					DontDestroyOnLoad(obj);
					s_Instance = obj.AddComponent(typeof(MyAdsManager)) as MyAdsManager;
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

	public void Init()
	{
		if (GameController.instance.AdsBool && OptionController.instance.getPref(GlobalInts.ItsProVersion, 0) != 1)
			AdBanner.Show();
	}
}
