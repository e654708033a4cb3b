/*
 * Passes the coins to OptionController's addPref under the Coins key before anything moves. It
 * then tweens this object from the given point to Target's position over one second and
 * deactivates the object when the tween completes.
 */
using UnityEngine;

public class UIFlyGold : MonoBehaviour {
	public Transform Target;

	public void FlyRun(int coins, Vector3 from) {
		OptionController.instance.addPref(GlobalInts.Coins, coins);
		transform.position = from;
		Go.to(transform, 1f, new GoTweenConfig().position(Target.position)).setOnCompleteHandler(c => {
			gameObject.SetActive(false);
		});
	}
}
