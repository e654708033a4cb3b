using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void TapMovesThePlayerAndTheExitWinsTheLevel()
	{
		Play.Start("ch_1_1");
		foreach (string tap in new[] { "tap 1 1", "tap 2 1", "tap 3 1", "tap 4 1" }) Host.Command(tap);
		Assert.Equal(GameStatuses.Win, GameController.instance.WinStatus);
		Assert.Equal(3, GameController.instance.Stars);
		Assert.True(Play.Active("GameWinP"));
		Assert.Equal(250, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("ch_1_2"));
	}
}
