using UnityEngine;

public class SimplePanel : MonoBehaviour {
	public PanelsList PanelId;
	public PanelsListPOPUP PopupId;

	public virtual void CutsomActivate() {
	}

	public virtual void CutsomDeActivate() {
	}
}
