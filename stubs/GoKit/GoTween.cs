// Stand-in for GoKit's tween engine: a tween of one transform's position and scale as its config asks.
using UnityEngine;

public class GoTween : AbstractGoTween {
	readonly Transform target;
	readonly GoTweenConfig config;
	Vector3 startPos, startScale;

	public GoTween(Transform target, float duration, GoTweenConfig config) {
		this.target = target;
		this.duration = duration;
		this.config = config;
		delay = config.delay;
	}

	protected override bool TargetGone { get { return target == null; } }

	protected override void Begin() {
		startPos = target.position;
		startScale = target.localScale;
	}

	/// <summary>
	/// Tweens only position and scale paths; GoKit supports more.
	/// </summary>
	protected override void Apply(float t) {
		if (config.positionPathSpline != null) target.position = config.positionPathSpline.getPointOnPath(t);
		else if (config.hasPosition) target.position = startPos + (config.endPosition - startPos) * t;
		if (config.scalePathSpline != null) {
			Vector3 s = config.scalePathSpline.getPointOnPath(t);
			target.localScale = config.scalePathRelative ? startScale + s : s;
		}
	}
}
