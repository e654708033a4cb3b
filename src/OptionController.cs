/*
 * Stores game settings in PlayerPrefs, keyed by the enum member's name, behind a singleton that
 * also resets Time.timeScale to 1 when initialised. Int and float values are cached in
 * dictionaries after their first read or write, so later reads skip PlayerPrefs; string values and
 * raw string keys are read from PlayerPrefs every time.
 */
using UnityEngine;
using System.Collections.Generic;

public class OptionController : MonoBehaviour
{
	
	//    Singleton
	private static OptionController s_Instance = null;
	public static OptionController instance
	{
		get {
			if (s_Instance == null)
			{
				Debug.Log("_OptionController is null");
				s_Instance = FindObjectOfType(typeof(OptionController)) as OptionController;
				
				if (s_Instance == null)
				{
					GameObject obj = new GameObject("_OptionController");
					DontDestroyOnLoad(obj);
					s_Instance = obj.AddComponent(typeof(OptionController)) as OptionController;
				}
				
				if (s_Instance == null)
					Debug.LogError("Problem during the creation of " + typeof(OptionController).ToString());
				
				s_Instance.Init();
			}
			return s_Instance;
		}
	}
	
	private Dictionary<GlobalInts,int> GlobalDataInt = new Dictionary<GlobalInts, int>();
	private Dictionary<GlobalFloats,float> GlobalDataFloat = new Dictionary<GlobalFloats, float>();
	
	#region Unity lifecycle
	
	void Awake()
	{
		// A later instance keeps running but does not replace the stored reference, and this
		// object is not marked to survive scene loads.
		if (s_Instance == null)
		{
			s_Instance = this;
			
			s_Instance.Init();
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	#endregion
	
	
	void Init()
	{
		// Each time an instance becomes the singleton, game time returns to normal speed.
		Time.timeScale =1;
	}
	
	
	#region "General Function int/float"
	
	///////
	//Int
	
	public int getPref(GlobalInts nameP){
		return getPref(nameP,0);
	}
	
	public int getPref(GlobalInts nameP, int val)
	{
		// The default only matters on the first read: getPref(k, 5) with nothing stored caches 5,
		// and a later getPref(k, 7) still returns 5.
		if(!GlobalDataInt.ContainsKey(nameP))
			GlobalDataInt[nameP] = PlayerPrefs.GetInt(nameP.ToString(), val);
		return GlobalDataInt[nameP];
	}
	//
	public void setPref(GlobalInts nameP, int val)
	{
		PlayerPrefs.SetInt(nameP.ToString(), val);
		GlobalDataInt[nameP] = val;
	}
	
	public void addPref(GlobalInts nameP){
		addPref(nameP,1);
	}
	public void addPref(GlobalInts nameP, int valModif)
	{
		// Goes through getPref so the cache is filled first: a stored 3 plus 1 saves and caches 4;
		// a negative valModif subtracts.
		int val = getPref(nameP,0)+valModif;
		PlayerPrefs.SetInt(nameP.ToString(), val);
		GlobalDataInt[nameP] = val;
	}
	///////
	//Float
	
	public float getPref(GlobalFloats nameP)
	{
		return getPref(nameP,0f);
	}
	
	public float getPref(GlobalFloats nameP, float val)
	{
		// Same first-read caching as the int version.
		if(!GlobalDataFloat.ContainsKey(nameP))
			GlobalDataFloat[nameP] = PlayerPrefs.GetFloat(nameP.ToString(), val);
		return GlobalDataFloat[nameP];
	}
	//
	public void setPref(GlobalFloats nameP, float val)
	{
		PlayerPrefs.SetFloat(nameP.ToString(), val);
		GlobalDataFloat[nameP] = val;
	}
	
	//////
	//String
	
	public string getPref(GlobalStrings nameP, string val)
	{
		// Not cached; each call reads PlayerPrefs with the given default.
		return PlayerPrefs.GetString(nameP.ToString(), val);
	}
	//
	public void setPref(GlobalStrings nameP, string val)
	{
		PlayerPrefs.SetString(nameP.ToString(), val);
		
	}
	
	
	/// <summary>
	/// Raw string keys bypass the int cache, so writing here under an enum member's name leaves
	/// getPref on that enum returning its old cached value.
	/// </summary>
	public int getPref(string nameP, int val)
	{		
		return PlayerPrefs.GetInt(nameP, val);
	}
	//
	public void setPref(string nameP, int val)
	{
		PlayerPrefs.SetInt(nameP, val);
	}
	
	#endregion
	
}
