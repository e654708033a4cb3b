// Stand-in for NGUI's UISprite: a widget holding the name of its sprite; nothing is drawn.
using UnityEngine;

public class UISprite : MonoBehaviour {
	public string spriteName = "";
}
