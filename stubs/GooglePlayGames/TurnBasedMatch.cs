// Stand-in for Google Play Games' turn-based match: an empty type that only delegate signatures use.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class TurnBasedMatch
	{
	}
}
