/*
 * Opens the menu scene and checks the start-up counters, chapter and level selection, chapter
 * unlocking, the daily chest, the challenge panel, the beta vote, button feedback, the logo
 * animation and the 4x asset switch. Menu starts the scene and then runs each command in order.
 * Capture, or a swapped Console.Out, reads what the game prints for sounds, analytics and social
 * calls.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>
	/// Unix time in whole seconds, the scale TimeLastDayPrize is checked against.
	/// </summary>
	static int Now() { return (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds; }

	static void Menu(params string[] commands)
	{
		Play.Start("menu");
		foreach (string command in commands) Host.Command(command);
	}

	[Fact]
	public void AppStartCountsTheRunAndLoadsTheMenu()
	{
		// The console is swapped by hand because the output to check is printed during Play.Start
		// itself, which Capture does not cover. The finally restores it even if start-up throws.
		System.IO.StringWriter output = new System.IO.StringWriter();
		System.IO.TextWriter console = System.Console.Out;
		System.Console.SetOut(output);
		try { Play.Start("loader"); }
		finally { System.Console.SetOut(console); }
		Assert.Equal(1, PlayerPrefs.GetInt("CountRuns"));
		Assert.Equal("English", PlayerPrefs.GetString("Language"));
		Assert.Contains("[flurry] event AppRun", output.ToString());
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.True(Play.Active("MainP"));
	}

	[Fact]
	public void MenuButtonNeedsItsPrefAndTheCenter()
	{
		// Without unlock_1 the chapter 2 button does nothing. With it set, the button still does
		// nothing while moved off the origin, and opens the chapter only at the origin.
		Menu("click PlayButton", "click Chapter2Button");
		Assert.True(Play.Active("ChapterSelectP"));
		PlayerPrefs.SetInt("unlock_1", 1);
		Transform button = GameObject.Find("Chapter2Button").transform;
		button.position = new Vector3(1, 0, 0);
		Host.Command("click Chapter2Button");
		Assert.True(Play.Active("ChapterSelectP"));
		button.position = Vector3.zero;
		Host.Command("click Chapter2Button");
		Assert.True(Play.Active("Chapter2"));
		Assert.False(Play.Active("ChapterSelectP"));
	}

	[Fact]
	public void LevelIconsShowLocksStarsAndStartTheLevel()
	{
		Menu("click PlayButton", "click Chapter1Button");
		UILvlIcon one = Get<UILvlIcon>("Level1"), two = Get<UILvlIcon>("Level2");
		Assert.False(one.Lock.activeSelf);
		// Level 1 is open and runs ch_1_1, while level 2 is locked with no scene set.
		Assert.Equal("ch_1_1", one.GetComponent<UISceneRun>().SceneName);
		Assert.True(two.Lock.activeSelf);
		Assert.Null(two.GetComponent<UISceneRun>().SceneName);
		Assert.Equal(Constants.BGBaseNames[1], one.BGSprite.spriteName);

		// Leaving and reopening the chapter makes the icons read the new prefs: ch_1_2 is unlocked
		// with two of its three stars lit.
		Host.Command("click Chapter1BackButton");
		PlayerPrefs.SetInt("ch_1_2", 1);
		PlayerPrefs.SetInt("ch_1_2_s", 2);
		Host.Command("click Chapter1Button");
		Assert.False(two.Lock.activeSelf);
		Assert.Equal(new[] { true, true, false }, new[] { two.st_1.activeSelf, two.st_2.activeSelf, two.st_3.activeSelf });

		Host.Command("click Level1");
		Assert.Equal("ch_1_1", Application.loadedLevelName);
	}

	[Fact]
	public void ChapterUnlockSpendsCoinsOrOffersBuyPro()
	{
		Menu();
		PlayerPrefs.SetInt("Coins", 1500);
		Host.Command("click PlayButton");
		// 1500 coins pay the 1000 price, leaving 500, set unlock_1 and hide the lock.
		string output = Play.Capture("click Chapter2Lock");
		Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("unlock_1"));
		Assert.False(Play.Active("Chapter2Lock"));
		Assert.Contains("[sound] Unlock", output);
		Assert.Contains("[flurry] event UnlockStage price=1000 unlock=1", output);
		Assert.False(Play.Active("BuyPro"));

		Menu();
		// At 999, one under the price, BuyPro opens and nothing is spent or unlocked.
		PlayerPrefs.SetInt("Coins", 999);
		Host.Command("click PlayButton");
		Host.Command("click Chapter2Lock");
		Assert.True(Play.Active("BuyPro"));
		Assert.Equal(999, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("unlock_1"));
		Assert.True(Play.Active("Chapter2Lock"));
	}

	[Fact]
	public void DailyChestPaysOnce()
	{
		Menu();
		Assert.True(Play.Active("DailyPrize"));
		Host.Command("click Chest2");
		int coins = PlayerPrefs.GetInt("Coins");
		Assert.Equal(Get<UIChestButton>("Chest2").coins, coins);
		List<string> rewards = new List<string>();
		// After one chest is opened every reward label is shown. String order sorts "100" before
		// "25".
		foreach (UIChestButton chest in Object.FindObjectsOfType(typeof(UIChestButton))) rewards.Add(chest.RewardLabel.gameObject.activeSelf ? chest.RewardLabel.text : "");
		rewards.Sort();
		Assert.Equal(new[] { "100", "25", "50", "75" }, rewards);
		// The prize time is stamped within the last minute, and a second chest pays nothing.
		Assert.InRange(PlayerPrefs.GetInt("TimeLastDayPrize"), Now() - 60, Now());
		Host.Command("click Chest3");
		Assert.Equal(coins, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void ChallengePanelShowsProgressAndReports()
	{
		Menu();
		PlayerPrefs.SetInt("ChallangeScore", 3450);
		// 3450 falls in level 3, whose target is 4000, so the bar reads 3450 / 4000 = 0.8625.
		// Challange3 is set and reported, while Challange7 is not.
		string output = Play.Capture("click ChallengeButton");
		Assert.Equal("3", Get<UILabel>("ChallengeLevel").text);
		Assert.Equal("3450/4000", Get<UILabel>("ChallengeScore").text);
		Assert.Equal(0.8625f, Get<UISlider>("ChallengeBar").value, 3);
		Assert.Equal(1, PlayerPrefs.GetInt("Challange3"));
		Assert.Contains("[social] progress Challange3 100", output);
		Assert.Contains("[social] score 3450 leaderboard_challenge", output);
		Assert.Equal(0, PlayerPrefs.GetInt("Challange7"));
		Host.Command("click ChallengeStartButton");
		Assert.Equal("Challange", Application.loadedLevelName);
	}

	[Fact]
	public void BetaVoteNeedsBothGroups()
	{
		Menu("click BetaButton");
		Get<UIToggle>("DifHard").value = true;
		// With only the difficulty group chosen, no Vote is sent and the panel stays open.
		Assert.DoesNotContain("Vote", Play.Capture("click VoteButton"));
		Assert.True(Play.Active("BetaTestPanel"));
		Get<UIToggle>("IntFun").value = true;
		string output = Play.Capture("click VoteButton");
		Assert.Matches(@"\[flurry\] event Vote .*name=Dificult .*val=Hard", output);
		Assert.Matches(@"\[flurry\] event Vote .*name=Interest .*val=Fun", output);
		Assert.True(Play.Active("MainP"));
	}

	[Fact]
	public void ButtonPlaysTapAndLogsAnalytics()
	{
		Menu();
		string output = Play.Capture("click PlayButton");
		Assert.Contains("[sound] Tap", output);
		Assert.Contains("[flurry] event Button button=play", output);
	}

	[Fact]
	public void LogoWobblesUntilStopped()
	{
		Menu();
		Transform logo = GameObject.Find("Logo").transform;
		bool moved = false;
		// Up to 240 frames are stepped until the logo's scale leaves one.
		for (int i = 0; i < 8 * 30 && !moved; i++)
		{
			Engine.Step(Engine.FrameTime);
			moved = logo.localScale != Vector3.one;
		}
		Assert.True(moved);
		logo.GetComponent<UILogoAnim>().StopAnim = true;
		// After StopAnim and 2 seconds, the scale must stay at one for 300 frames.
		Host.Command("wait 2");
		for (int i = 0; i < 10 * 30; i++)
		{
			Engine.Step(Engine.FrameTime);
			Assert.Equal(Vector3.one, logo.localScale);
		}
	}

	[Fact]
	public void ResolutionSwitchLoadsThe4xAssets()
	{
		// CurrentPlatform and Screen.width are static, so the platform is cleared first. A
		// 1024-wide screen selects 4x, and the atlas and background come from the @4x resource
		// folders.
		tk2dSystem.CurrentPlatform = null;
		Screen.width = 1024;
		Menu();
		Assert.Equal("4x", tk2dSystem.CurrentPlatform);
		UIAtlas atlas = Get<UIAtlas>("GameAtlas");
		Assert.NotNull(atlas.replacement);
		Assert.Same(Resources.Load("Atlases/@4x/GameAtlas", typeof(UIAtlas)), atlas.replacement);
		Texture background = Get<UITexture>("Background").mainTexture;
		Assert.Same(Resources.Load("Textures/@4x/Background", typeof(Texture)), background);
	}
}
