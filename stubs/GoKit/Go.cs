// Stand-in for GoKit's tween engine: Go.to makes a tween that a hidden driver object advances each frame.
using UnityEngine;

public static class Go {
	static GoKitDriver driver;

	public static AbstractGoTween to(Transform target, float duration, GoTweenConfig config) {
		GoTween tween = new GoTween(target, duration, config);
		if (!config.paused) tween.play();
		return tween;
	}

	internal static GoKitDriver Driver {
		get {
			if (driver == null) {
				GameObject go = new GameObject("GoKitDriver");
				Object.DontDestroyOnLoad(go);
				driver = go.AddComponent<GoKitDriver>();
			}
			return driver;
		}
	}
}
