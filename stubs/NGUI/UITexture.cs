// Stand-in for NGUI's UITexture: a widget holding the texture it shows; nothing is drawn.
using UnityEngine;

public class UITexture : MonoBehaviour {
	public Texture mainTexture;
}
