/*
 * Drives the Challange scene from the menu with a preset ChallangeScore and checks how the score
 * picks the level, how restarts count down, and what a win or a loss does to the score.
 * StartChallenge writes the score pref before loading, so the scene reads it on load. Pref returns
 * -99 for a missing key, so an unset pref fails the equality asserts.
 */
using UnityEngine;
using Xunit;

public class ChallengeTests
{
	static int Pref(GlobalInts key) { return OptionController.instance.getPref(key, -99); }

	static void StartChallenge(int score)
	{
		Play.Start("menu");
		OptionController.instance.setPref(GlobalInts.ChallangeScore, score);
		Host.Command("load Challange");
	}

	[Fact]
	public void ScorePicksTheLevelBucket()
	{
		StartChallenge(1500);
		Assert.True(Play.Active("GameMainP"));
		Assert.False(Play.Active("TutorPanel1"));
		Assert.Equal("ch_1_2", GameController.instance.UnicNameLevel);
		// A new challenge run starts with three restarts and level index 0.
		Assert.Equal(3, Pref(GlobalInts.CountRestarts));
		Assert.Equal(0, Pref(GlobalInts.NumChallangeLevel));
		Assert.Equal(1500, Pref(GlobalInts.ChallangeScore));

		StartChallenge(-700);
		// A negative score picks the lowest level and is stored back as 0.
		Assert.Equal("ch_1_1", GameController.instance.UnicNameLevel);
		Assert.Equal(0, Pref(GlobalInts.ChallangeScore));
	}

	[Fact]
	public void RestartsRunOutIntoLose()
	{
		StartChallenge(2000);
		Assert.Equal("ch_1_3", GameController.instance.UnicNameLevel);
		// Each pass dies on tile 2 2 and reloads, and the restarts go 2, 1, 0. The reload with
		// none left shows the lose panel instead and takes 500 off the 2000 score.
		for (int left = 2; left >= 0; left--)
		{
			Host.Command("tap 2 2");
			Assert.Equal(GameStatuses.Die, GameController.instance.WinStatus);
			Assert.True(Play.Active("ChallangeDie"));
			Host.Command("send RestartButton Reload");
			Assert.Equal(left, Pref(GlobalInts.CountRestarts));
		}
		Assert.True(Play.Active("ChallangeLose"));
		Assert.False(Play.Active("ChallangeDie"));
		Assert.Equal(1500, Pref(GlobalInts.ChallangeScore));
		Assert.Equal(-1, Pref(GlobalInts.NumChallangeLevel));
	}

	[Fact]
	public void WinAddsTwoHundred()
	{
		StartChallenge(500);
		foreach (string tap in new[] { "tap 1 1", "tap 2 1", "tap 3 1", "tap 4 1" }) Host.Command(tap);
		Assert.Equal(GameStatuses.Win, GameController.instance.WinStatus);
		Assert.True(Play.Active("ChallangeWin"));
		// 500 + 200 = 700. The level index ends at -1 after a win, as it does after a loss.
		Assert.Equal(700, Pref(GlobalInts.ChallangeScore));
		Assert.Equal(-1, Pref(GlobalInts.NumChallangeLevel));
	}
}
