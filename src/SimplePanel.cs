/*
 * Base for panels that carry a panel id and a popup id, with activate and deactivate hooks that do
 * nothing unless a subclass overrides them.
 */
using UnityEngine;

public class SimplePanel : MonoBehaviour {
	public PanelsList PanelId;
	public PanelsListPOPUP PopupId;

	public virtual void CustomActivate() {
	}

	public virtual void CustomDeActivate() {
	}
}
