/*
 * A singleton that survives scene loads, writes text to the log and, when Url is not empty, also
 * requests Url with the escaped text appended. The instance getter finds an existing copy or
 * creates a new object for it, and any later copy's Awake destroys its own object.
 */
using UnityEngine;

public class WWWDebug : MonoBehaviour
{
	public string Url = "";

	private static WWWDebug s_Instance = null;
	public static WWWDebug instance
	{
		get {
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(WWWDebug)) as WWWDebug;

				if (s_Instance == null)
				{
					GameObject obj = new GameObject("_WWWDebug");
					DontDestroyOnLoad(obj);
					// AddComponent runs the new component's Awake at once, and that Awake has
					// already stored it as the instance before this assignment repeats it.
					s_Instance = obj.AddComponent(typeof(WWWDebug)) as WWWDebug;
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

	public void DebugToUrl(string text)
	{
		Debug.Log(text);
		if (Url != "")
			new WWW(Url + WWW.EscapeURL(text));
	}
}
