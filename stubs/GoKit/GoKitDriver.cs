// Stand-in for GoKit's tween engine: the object that advances every playing tween by scaled time each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoKitDriver : MonoBehaviour {
	readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();

	internal void Add(AbstractGoTween tween) {
		if (!tweens.Contains(tween)) tweens.Add(tween);
	}

	void Update() {
		float dt = Time.deltaTime;
		foreach (AbstractGoTween tween in tweens.ToArray()) {
			bool done = true;
			try { done = tween.Advance(dt); }
			catch (Exception e) { Debug.LogError(e.ToString()); }
			if (done) tweens.Remove(tween);
		}
	}
}
