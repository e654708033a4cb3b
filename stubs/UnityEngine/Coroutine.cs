// Stand-in for the engine's coroutine scheduling: yield null or 0 for a frame, WaitForSeconds, AsyncOperation.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal bool done;
		IEnumerator routine;
		object waiting;
		float resumeAt;
		int frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready()
		{
			if (done) return false;
			if (!owner || !owner.go.activeInHierarchy) { done = true; return false; }
			if (frame == Time.frameCount) return false;
			if (waiting is WaitForSeconds) return Time.time >= resumeAt;
			if (waiting is AsyncOperation) return ((AsyncOperation)waiting).isDone;
			if (waiting is Coroutine) return ((Coroutine)waiting).done;
			// Other yields resume next frame; Unity waits for a yielded WWW to finish.
			return true;
		}

		internal void Resume()
		{
			frame = Time.frameCount;
			try
			{
				if (!routine.MoveNext()) { done = true; return; }
			}
			catch (Exception e)
			{
				done = true;
				Debug.LogError(e.ToString());
				return;
			}
			waiting = routine.Current;
			if (waiting is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)waiting).seconds;
		}
	}
}
