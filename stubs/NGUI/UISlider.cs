// Stand-in for NGUI's UISlider: a bar holding its fill value (0 to 1).
using UnityEngine;

public class UISlider : MonoBehaviour {
	public float value;
}
