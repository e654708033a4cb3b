/*
 * Wraps Flurry analytics on Android behind a single persistent instance: becoming the instance
 * starts a session tagged with the stored user id, and quitting the application ends it. Every
 * logging overload funnels into one of two logEvent methods that write a debug line and forward to
 * FlurryAndroid, with the timed flag false unless the method name says timed.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyFlurryManager : MonoBehaviour
{
	
	//    Singleton
	private static MyFlurryManager s_Instance = null;
	public static MyFlurryManager instance
	{
		get {
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(MyFlurryManager)) as MyFlurryManager;
				
				if (s_Instance == null)
				{
					GameObject obj = new GameObject("_MyFlurryManager");
					DontDestroyOnLoad(obj);
					s_Instance = obj.AddComponent(typeof(MyFlurryManager)) as MyFlurryManager;
					// Its Awake has already started the session.
					return s_Instance;
				}
				
				if (s_Instance == null)
					Debug.LogError("Problem during the creation of " + typeof(MyFlurryManager).ToString());
				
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
			
			// Because Init starts the session, the first surviving instance opens it as soon as it
			// wakes.
			s_Instance.Init();
		}
		else
		Destroy(this.gameObject);
		
	}
	
	void OnApplicationQuit()
	{
		// Ends the session before the reference is cleared, pairing with the start in Init.
		EndSession();
		s_Instance = null;
	}
	
	#endregion
	
	
	
	void Init()
	{
		StartSession();
	}
	
	
	public void StartSession(){
		MYDebug.Log("flurry start session");
		
		// Reading the id through OptionController.instance creates that controller if none exists;
		// with no stored id every session reports "unknownuser".
		FlurryAndroid.setUserID(OptionController.instance.getPref(GlobalStrings.UserId, "unknownuser"));
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY",false,false);
	}
	
	void EndSession()
	{
		MYDebug.Log("flurry onEndSession session");
		FlurryAndroid.onEndSession();
	}
	
	
	public void logEvent(string NameEvent)
	{	
		logEvent(NameEvent, false);
	}
	public void logTimedEvent(string NameEvent)
	{	
		logEvent(NameEvent, true);
	}
	public void logTimedEvent(string NameEvent, Dictionary<string, string> dict)
	{	
		logEvent(NameEvent, dict, true);
	}
	/// <summary>
	/// Pass the same name that was given to logTimedEvent.
	/// </summary>
	public void endTimedEvent(string NameEvent)
	{
		MYDebug.Log("endTimedEvent "+NameEvent);
		FlurryAndroid.endTimedEvent(NameEvent);
	}
	
	public void logEvent(string NameEvent, bool isTimed)
	{	
		MYDebug.Log("log event " + NameEvent + " isTimed "+ isTimed);
		FlurryAndroid.logEvent(NameEvent, isTimed);
	}
	
	public void logEvent(string NameEvent , Dictionary<string, string> dict)
	{	
		logEvent(NameEvent, dict, false);
	}
	
	public void logEvent(string NameEvent , Dictionary<string, string> dict, bool isTimed)
	{	
		MYDebug.Log("log event " + NameEvent + " isTimed "+ isTimed);
		FlurryAndroid.logEvent(NameEvent, dict, isTimed);
		
	}
	
	public void onPageView(){
		FlurryAndroid.onPageView();
	}
	
	public void onError(string id_error, string name_err){
		// The third argument is fixed, so every error is reported with the class "Exception".
		FlurryAndroid.onError(id_error, name_err, "Exception");
	}
}
