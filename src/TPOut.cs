/*
 * Passes its position and TPin to GameController.instance.TileIsPitExit on Awake.
 */
using UnityEngine;

public class TPOut : MonoBehaviour {
	public Vector3 TPin;
	void Awake(){
		GameController.instance.TileIsPitExit(transform.position, TPin);
	}
}
