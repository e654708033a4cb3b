/*
 * On click, runs PanelManager's asynchronous load of SceneName as a coroutine, and does nothing
 * when the name is null or empty.
 */
using UnityEngine;

public class UISceneRun : MonoBehaviour {
	public string SceneName;

	void OnClick() {
		if (!string.IsNullOrEmpty(SceneName))
			StartCoroutine(PanelManager.instance.LoadSceneAsync(SceneName));
	}
}
