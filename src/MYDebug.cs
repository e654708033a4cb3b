/*
 * Passes the text straight to Unity's Debug.Log.
 */
using UnityEngine;

public static class MYDebug {
	public static void Log(string text) {
		Debug.Log(text);
	}
}
