/*
 * Drives the tk2dAnimatedSprite found in this object's children: plays clips by name at a speed,
 * reports clip durations, moves the sprite's local position and cycles the sprite through Libs.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationRunner2D : MonoBehaviour {
	public List<tk2dSpriteAnimation> Libs = new List<tk2dSpriteAnimation>();

	private tk2dAnimatedSprite sprite;

	private tk2dAnimatedSprite Sprite {
		get {
			if (sprite == null)
				sprite = GetComponentInChildren<tk2dAnimatedSprite>();
			return sprite;
		}
	}

	public void AnimObject(string name) {
		AnimObject(name, false, 1f);
	}

	public void AnimObject(string name, bool once, float speed) {
		Sprite.speed = speed;
		Sprite.Play(name);
	}

	public bool isPlay() {
		return Sprite.Playing;
	}

	public float GetAnimTime(string name) {
		return GetAnimTime(name, false, 1f);
	}

	public float GetAnimTime(string name, bool once) {
		return GetAnimTime(name, once, 1f);
	}

	public float GetAnimTime(string name, bool once, float speed) {
		tk2dSpriteAnimationClip clip = Sprite.anim.GetClipByName(name);
		if (clip == null)
			return 0f;
		// Clip length divided by speed, e.g. a 0.5 s clip at speed 2 gives 0.25; an unknown clip
		// gives 0.
		return clip.Length / speed;
	}

	public void SetAnimPos(Vector3 pos) {
		Sprite.transform.localPosition = pos;
	}

	public Vector3 GetAnimPos() {
		return Sprite.transform.localPosition;
	}

	public void ModifAnimPos(Vector3 modif) {
		Sprite.transform.localPosition = Sprite.transform.localPosition + modif;
	}

	public void changeLib() {
		// A current library missing from Libs gives index -1, so the first library is chosen.
		int cur = Libs.IndexOf(Sprite.anim);
		Sprite.anim = Libs[(cur + 1) % Libs.Count];
	}
}
