// Stand-in for GoKit's tween engine: a tween's timing (delay, start, duration) and its start and complete handlers.
using System;

public abstract class AbstractGoTween {
	public float duration;
	protected float delay;
	float elapsed;
	bool started, complete;
	Action<AbstractGoTween> onStart, onComplete;

	public AbstractGoTween play() {
		if (!complete) Go.Driver.Add(this);
		return this;
	}

	public AbstractGoTween setOnStartHandler(Action<AbstractGoTween> handler) {
		onStart = handler;
		return this;
	}

	public AbstractGoTween setOnCompleteHandler(Action<AbstractGoTween> handler) {
		onComplete = handler;
		return this;
	}

	protected abstract bool TargetGone { get; }
	protected abstract void Begin();
	protected abstract void Apply(float t);

	internal bool Advance(float dt) {
		if (complete) return true;
		if (TargetGone) { complete = true; return true; }
		if (delay > 0f) {
			delay -= dt;
			if (delay > 0f) return false;
			dt = -delay;
			delay = 0f;
		}
		if (!started) {
			started = true;
			Begin();
			if (onStart != null) onStart(this);
			if (TargetGone) { complete = true; return true; }
		}
		elapsed += dt;
		if (elapsed < duration) {
			Apply(elapsed / duration);
			return false;
		}
		Apply(1f);
		complete = true;
		if (onComplete != null) onComplete(this);
		return true;
	}
}
