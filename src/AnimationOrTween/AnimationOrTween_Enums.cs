using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Enum with some common functionality that enables designers to re-use scripts between games more easily.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Forward is 1 and Reverse is -1, so negating one gives the other.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What to do when the activate trigger condition is false.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The signs match Direction, where -1 acts after Reverse and 1 after Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// What to do if an animation is playing and the activate function is triggered
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
