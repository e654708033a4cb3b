/*
 * On startup, counts the run and logs an app-run event. It stores the system language when no
 * language preference exists yet, then loads SceneName asynchronously.
 */
using UnityEngine;

public class FirstLoader : MonoBehaviour {
	public string SceneName;

	// Use this for initialization
	void Start () {
		OptionController.instance.addPref (GlobalInts.CountRuns,1);
		MyFlurryManager.instance.logEvent (Events.AppRun.ToString());
		string LangPref = OptionController.instance.getPref (GlobalStrings.Language,"none");
		if(LangPref=="none")
			OptionController.instance.setPref (GlobalStrings.Language,Application.systemLanguage.ToString());
		StartCoroutine(PanelManager.instance.LoadSceneAsync(SceneName));
	}
}
