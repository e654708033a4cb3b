using UnityEngine;

public class UIMenuButton : MonoBehaviour
{
	public void OnClick()
	{
		if (!base.enabled)
		{
			return;
		}
		// With InCenter set, the click works only while the button sits within 0.1 world units of
		// the origin.
		if (this.InCenter && (new Vector3(base.transform.position.x, base.transform.position.y, 0f) - Vector3.zero).sqrMagnitude >= 0.01)
		{
			return;
		}
		if (this.NeedPrefsInt && PlayerPrefs.GetInt(this.KeyPrefsInt, 0) != 1)
		{
			return;
		}
		if (this.isWork && this.ActivePanel != PanelsList.None)
		{
			PanelManager.instance.ActivatePanel(this.ActivePanel);
		}
	}

	public PanelsList ActivePanel;

	public bool InCenter;

	public bool NeedPrefsInt;

	public string KeyPrefsInt = string.Empty;

	public bool isWork = true;
}
