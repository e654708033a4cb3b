// Stand-in for NGUI's UILabel: a widget holding its text; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}
