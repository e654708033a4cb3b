/*
 * Spins its object about its own Y axis at speed degrees per second.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {
	public float speed = 90f;

	void Update() {
		transform.Rotate(0f, speed * Time.deltaTime, 0f);
	}
}
