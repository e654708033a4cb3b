// Stand-in for tk2d's animated sprite: plays clips of its library by scaled time; nothing is drawn.
using UnityEngine;

public class tk2dAnimatedSprite : MonoBehaviour {
	public tk2dSpriteAnimation anim;
	public string clipName;
	public float speed = 1f;
	tk2dSpriteAnimationClip current;
	float clipTime;
	bool playing;

	public bool Playing { get { return playing; } }
	public tk2dSpriteAnimationClip CurrentClip { get { return current; } }

	public void Play() {
		Play(clipName);
	}

	public void Play(string name) {
		current = anim != null ? anim.GetClipByName(name) : null;
		if (current != null) clipName = name;
		clipTime = 0f;
		playing = current != null;
	}

	public void Stop() {
		playing = false;
	}

	void Update() {
		if (!playing || current == null) return;
		clipTime += Time.deltaTime * speed;
		if (!current.loop && clipTime >= current.Length) playing = false;
	}
}
