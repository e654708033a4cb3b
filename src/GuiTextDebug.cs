/*
 * Keeps a running debug text with the newest line first, sends each line to the Unity console and,
 * in development builds, shows the text on a label.
 */
using UnityEngine;



public class GuiTextDebug : MonoBehaviour 
{ 
	static UILabel LabelC;
	static string windowText = string.Empty;
	
	
	void Awake()
	{
		// The label is static, so the last such object to wake receives the text.
		LabelC = this.gameObject.GetComponent<UILabel>();

	}

	public static void debug(string newString)
	{
		// Prepends the new line: after "a" then "b" the text is "b\na\n".
		windowText =newString+"\n"+windowText;
		Debug.Log(newString);
		if (Debug.isDebugBuild) 
		{
			LabelC.text = windowText;	
		}
	}
}
