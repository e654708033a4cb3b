using System;

namespace GooglePlayGames.BasicApi.Multiplayer
{
	/// <summary>
	/// Delegate to receive a match. This is used for various match
	/// operations.
	/// </summary>
	public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
