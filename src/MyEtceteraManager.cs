/*
 * Provides one persistent MyEtceteraManager, found in the scene or created on first access to
 * instance, and shows the Android rating prompt. Awake keeps the first instance across scene loads
 * and destroys later copies, and OnApplicationQuit clears the reference.
 */
using UnityEngine;



public class MyEtceteraManager : MonoBehaviour
{
	
	//    Singleton
	private static MyEtceteraManager s_Instance = null;
	public static MyEtceteraManager instance
	{
		get {
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(MyEtceteraManager)) as MyEtceteraManager;
				
				if (s_Instance == null)
				{
					GameObject obj = new GameObject("_MyEtceteraManager");
					DontDestroyOnLoad(obj);
					s_Instance = obj.AddComponent(typeof(MyEtceteraManager)) as MyEtceteraManager;
				}
				
				if (s_Instance == null)
					Debug.LogError("Problem during the creation of " + typeof(MyEtceteraManager).ToString());
				
				// When the object was just created, its Awake has already called Init; Init is
				// empty, so this second call does nothing.
				s_Instance.Init();
			}
			return s_Instance;
		}
	}
	
	#region Unity lifecycle
	
	void Awake()
	{
		if (s_Instance == null)
		{
			s_Instance = this;
			DontDestroyOnLoad(this.gameObject);
			
			s_Instance.Init();
		}
		else
		Destroy(this.gameObject);
		
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	#endregion
	
	
	
	void Init()
	{
		
		
	}
	
	public void rateWindow()
	{
		string title = Localization.Get("rate_app_title_android");
		string message = Localization.Get("rate_app_message_android");
		// Passed straight through: prompt after 3 days and 1 launch, with a remind interval of 3.
		int daysUntilPrompt = 3, launchesUntilPrompt = 1, remindInterval = 3;
		EtceteraAndroid.askForReview(daysUntilPrompt,launchesUntilPrompt,remindInterval,title,message,false);
	}
}
