// Stand-in for GoKit's tween engine: what a tween changes (position, position path, scale path), its delay and whether it starts paused.
using UnityEngine;

public class GoTweenConfig {
	internal bool paused, hasPosition, scalePathRelative;
	internal float delay;
	internal Vector3 endPosition;
	internal GoSpline positionPathSpline, scalePathSpline;

	public GoTweenConfig position(Vector3 endValue) {
		endPosition = endValue;
		hasPosition = true;
		return this;
	}

	public GoTweenConfig positionPath(GoSpline path) {
		positionPathSpline = path;
		return this;
	}

	public GoTweenConfig scalePath(GoSpline path) {
		return scalePath(path, false);
	}

	public GoTweenConfig scalePath(GoSpline path, bool isRelative) {
		scalePathSpline = path;
		scalePathRelative = isRelative;
		return this;
	}

	public GoTweenConfig setDelay(float seconds) {
		delay = seconds;
		return this;
	}

	public GoTweenConfig startPaused() {
		paused = true;
		return this;
	}
}
