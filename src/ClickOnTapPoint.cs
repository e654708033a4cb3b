/*
 * Rounds this tap point's x and z to a whole tile at y 0 and passes it, with backTurns, to the
 * Player-tagged DynObjPlayer.
 */
using UnityEngine;

public class ClickOnTapPoint : MonoBehaviour {
	public int backTurns;

	public void PushActivate() {
		Vector3 tile = new Vector3(Mathf.RoundToInt(transform.position.x), 0f, Mathf.RoundToInt(transform.position.z));
		GameObject.FindWithTag("Player").GetComponent<DynObjPlayer>().InputToOperation(tile, backTurns);
	}
}
