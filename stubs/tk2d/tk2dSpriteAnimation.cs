// Stand-in for tk2d's sprite animation library: a named list of clips.
using UnityEngine;

public class tk2dSpriteAnimation : MonoBehaviour {
	public tk2dSpriteAnimationClip[] clips;

	public tk2dSpriteAnimationClip GetClipByName(string name) {
		if (clips == null) return null;
		foreach (tk2dSpriteAnimationClip clip in clips) if (clip != null && clip.name == name) return clip;
		return null;
	}
}
