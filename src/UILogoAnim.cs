/*
 * Repeatedly plays a 1.5-second scale tween through a squash-and-stretch path on this object after
 * a random 2–7 second delay. Each tween's completion handler starts the next one.
 */
using System;
using UnityEngine;

public class UILogoAnim : MonoBehaviour
{
	private void Start()
	{
		StartAnim();
	}

	private void OnEnd_Anim()
	{
		StartAnim();
	}

	private void StartAnim()
	{
		// StopAnim is checked only when a cycle starts, so setting it lets the current tween
		// finish and then ends the loop.
		if (StopAnim)
		{
			return;
		}
		Vector3[] wayPoints = new Vector3[]
		{
			new Vector3(1f, 1f, 1f),
			new Vector3(0.9f, 1.1f, 1f),
			new Vector3(1.3f, 0.95f, 1f),
			new Vector3(1f, 1.05f, 1f),
			new Vector3(1.2f, 0.9f, 1f),
			new Vector3(1.05f, 1.1f, 1f),
			new Vector3(1f, 1f, 1f),
			new Vector3(1f, 1f, 1f)
		};
		float delay = UnityEngine.Random.Range(2f, 7f);
		Go.to(gameObject.transform, 1.5f, new GoTweenConfig().scalePath(new GoSpline(wayPoints, false), false).setDelay(delay)).setOnCompleteHandler(delegate(AbstractGoTween tw)
		{
			OnEnd_Anim();
		});
	}

	public bool StopAnim;
}
