/*
 * When gridNow is set, lays out the children once in rows of perLine, x growing rightward and rows
 * stepping toward negative z, then clears the flag.
 */
using UnityEngine;

public class GridChildrensInLevel : MonoBehaviour {
	public bool gridNow;
	public float cellWidth = 1f;
	public float cellHeight = 1f;
	public int perLine = 5;

	void Update() {
		if (gridNow) {
			gridNow = false;
			for (int i = 0; i < transform.childCount; i++) {
				// With perLine 5 and unit cells, child 7 lands at (2, 0, -1).
				transform.GetChild(i).localPosition = new Vector3(i % perLine * cellWidth, 0f, -(i / perLine) * cellHeight);
			}
		}
	}
}
