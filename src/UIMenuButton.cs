/*
 * Opens the configured panel on click only while the component is enabled, isWork is set and a
 * panel is chosen. Optional checks also require the button to sit at the origin or a stored int
 * flag to equal 1.
 */
using UnityEngine;

public class UIMenuButton : MonoBehaviour
{
	public void OnClick()
	{
		if (!enabled)
		{
			return;
		}
		// A squared distance below 0.01 means the object lies within 0.1 units of the origin in x
		// and y.
		if (InCenter && (new Vector3(transform.position.x, transform.position.y, 0f) - Vector3.zero).sqrMagnitude >= 0.01)
		{
			return;
		}
		if (NeedPrefsInt && PlayerPrefs.GetInt(KeyPrefsInt, 0) != 1)
		{
			return;
		}
		if (isWork && ActivePanel != PanelsList.None)
		{
			PanelManager.instance.ActivatePanel(ActivePanel);
		}
	}

	public PanelsList ActivePanel;

	public bool InCenter;

	public bool NeedPrefsInt;

	public string KeyPrefsInt = string.Empty;

	public bool isWork = true;
}
