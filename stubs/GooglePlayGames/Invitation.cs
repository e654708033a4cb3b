// Stand-in for Google Play Games' multiplayer invitation: an empty type that only delegate signatures use.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}
}
