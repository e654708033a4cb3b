/*
 * Plays the level files ch_1_1 to ch_1_4 by tapping tiles and checks the board, turns, enemies,
 * hazards, rewards, undo, hints, camera input and pref caching. Every test starts with Play.Start,
 * which reloads the scene and reseeds Random, so enemy moves repeat from run to run. A tap names a
 * tile as x then z. Each command lets the scene run for Host.SettleSeconds, so the asserts see the
 * state after the enemies' turn.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelTests
{
	static GameController GC { get { return GameController.instance; } }

	static Vector3 PlayerTile() { return Play.Tile(Play.Figures(ObjectType.Player)[0]); }

	static void Taps(params string[] tiles)
	{
		foreach (string tile in tiles) Host.Command("tap " + tile);
	}

	/// <summary>
	/// Collects, as board tiles, the tap points whose backTurns matches and whose x is below 50;
	/// points at x 50 or more are left out.
	/// </summary>
	static List<Vector3> TapPoints(int backTurns)
	{
		List<Vector3> tiles = new List<Vector3>();
		foreach (GameObject tp in GameObject.FindGameObjectsWithTag("TapPoint"))
			if (tp.GetComponent<ClickOnTapPoint>().backTurns == backTurns && tp.transform.position.x < 50) tiles.Add(Play.Tile(tp.transform));
		return tiles;
	}

	[Fact]
	public void ImportBuildsTheBoardFromTheLevelFile()
	{
		Play.Start("ch_1_2");
		// ch_1_2 is 5 tiles wide, with 26 tiles, a max score of 1, 5 entries in TBT and level
		// number 2. Play starts on turn 1 with the player to move.
		Assert.Equal(5, GC.mapSizeX);
		Assert.Equal(26, GC.TilesMap.Count);
		Assert.Equal(1, GC.MaxScore);
		Assert.Equal(5, GC.TBT.Count);
		Assert.Equal(2, GC.Level);
		Assert.Equal("ch_1_2", GC.UnicNameLevel);
		Assert.Equal(new Vector3(0, 0, 2), PlayerTile());
		Assert.Equal(new Vector3(2, 0, 3), Play.Tile(Play.Figures(ObjectType.Enemy1)[0]));
		Assert.Equal(TileType.Finish, GC.TileByVec(new Vector3(0, 0, 4)).TypeTile);
		Assert.True(GC.TileByVec(new Vector3(0, 0, 2)).wall_top);
		Assert.Equal(1, GC.Turn);
		Assert.Equal(PlayerType.Player, GC.PlayerMove);
	}

	[Fact]
	public void TapMovesThePlayerThenTheEnemiesMeetAndTheStrongerWins()
	{
		Play.Start("ch_1_2");
		// 3 3 is not next to the player, so the tap is ignored and the turn stays 1.
		Host.Command("tap 3 3");
		Assert.Equal(new Vector3(0, 0, 2), PlayerTile());
		Assert.Equal(1, GC.Turn);
		// Capture keeps the console text of this move. After the step to 0 1 the two enemies meet:
		// Enemy1 is gone and Enemy2 stands on 2 2, shown as z2 in the state dump's row.
		string output = Play.Capture("tap 0 1");
		Assert.Equal(new Vector3(0, 0, 1), PlayerTile());
		Assert.Empty(Play.Figures(ObjectType.Enemy1));
		Assert.Equal(new Vector3(2, 0, 2), Play.Tile(Play.Figures(ObjectType.Enemy2)[0]));
		Assert.Contains("z2  + . U . .", Host.State());
		Assert.Contains("[sound] Fight", output);
		Assert.Equal(2, GC.Turn);
		Assert.Equal(PlayerType.Player, GC.PlayerMove);
	}

	[Fact]
	public void EnemiesTryTheirOtherAxisWhenAWallBlocks()
	{
		Play.Start("ch_1_2");
		// Tapping 1 2 leaves the player on 0 0 2.
		Taps("1 2");
		Assert.Equal(new Vector3(0, 0, 2), PlayerTile());
		// After these three moves Enemy2 ends on 1 3 and the game is still running.
		Taps("0 1", "0 2", "0 3");
		Assert.Equal(new Vector3(1, 0, 3), Play.Tile(Play.Figures(ObjectType.Enemy2)[0]));
		Assert.Equal(GameStatuses.None, GC.WinStatus);
	}

	[Fact]
	public void WalkingIntoAnEnemyKillsThePlayer()
	{
		Play.Start("ch_1_2");
		Taps("0 1", "1 1");
		// The third tap steps onto an enemy. The status becomes Die, the player figure is gone,
		// the death panel opens, a Die event is logged and CountDies rises to 1.
		string output = Play.Capture("tap 1 2");
		Assert.Equal(GameStatuses.Die, GC.WinStatus);
		Assert.Empty(Play.Figures(ObjectType.Player));
		Assert.True(Play.Active("GameDieP"));
		Assert.Contains("[flurry] event Die", output);
		Assert.Equal(1, PlayerPrefs.GetInt("CountDies"));
	}

	[Fact]
	public void CollectingAStarLightsTheHudStar()
	{
		Play.Start("ch_1_1");
		// Level 1 opens with the tutorial panel, which has to be closed before taps reach the
		// board.
		Host.Command("click TutorOkButton");
		Host.Command("tap 1 1");
		Assert.Equal(1, GC.Stars);
		// One star lights only the first HUD star's child, and CountStars records it.
		Assert.True(GameObject.Find("HudStar1").transform.GetChild(0).gameObject.activeSelf);
		Assert.False(GameObject.Find("HudStar2").transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("CountStars"));
	}

	[Fact]
	public void TheExitWinsTheLevelAndPaysForTheFirstWinAndNewStars()
	{
		Play.Start("ch_1_1");
		// With levels 2 to 16 already at 3 stars, GoldenFirstChap depends on ch_1_1 alone.
		for (int level = 2; level <= 16; level++) PlayerPrefs.SetInt("ch_1_" + level + "_s", 3);
		// The first win goes along row 2 and gives 100 coins, a rating prompt and ch_1_2 unlocked,
		// but no GoldenFirstChap.
		string output = Play.Capture("tap 0 2", "tap 1 2", "tap 2 2", "tap 3 2", "tap 4 2", "tap 4 1");
		Assert.Equal(GameStatuses.Win, GC.WinStatus);
		Assert.Contains("[review] Rate this game", output);
		Assert.True(Play.Active("GameWinP"));
		Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("ch_1_2"));
		Assert.Equal(0, PlayerPrefs.GetInt("GoldenFirstChap"));

		// The run along row 1 collects the stars. It pays 150 more coins (100 to 250), sets
		// ch_1_1_s to 3, counts a second win and reports GoldenFirstChap at 100.
		output = Play.Capture("load ch_1_1", "tap 1 1", "tap 2 1", "tap 3 1", "tap 4 1", "wait 3");
		Assert.Equal(250, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(3, PlayerPrefs.GetInt("ch_1_1_s"));
		Assert.Equal("+150", GameObject.Find("WinCoins").GetComponent<UILabel>().text);
		Assert.Equal(2, PlayerPrefs.GetInt("CountWins"));
		Assert.Contains("[social] progress GoldenFirstChap 100", output);
		// After an undo, winning again with no new stars pays +0.
		Play.Capture("send GameController TryUndo", "tap 3 1", "tap 4 1", "wait 3");
		Assert.Equal(GameStatuses.Win, GC.WinStatus);
		Assert.Equal("+0", GameObject.Find("WinCoins").GetComponent<UILabel>().text);

		// A further win of ch_1_1 leaves the coins at 250 and reports GoldenFirstChap no more.
		output = Play.Capture("load ch_1_1", "tap 1 1", "tap 2 1", "tap 3 1", "tap 4 1");
		Assert.Equal(250, PlayerPrefs.GetInt("Coins"));
		Assert.DoesNotContain("GoldenFirstChap", output);
	}

	[Fact]
	public void APitStunsAnEnemyForThreeTurnsAndKillsThePlayer()
	{
		Play.Start("ch_1_3");
		// After two taps at 1 2, Enemy2 sits on 2 2 stunned for 3 turns. It stays there for two
		// more player moves and steps to 3 2 on the third.
		Taps("1 2", "1 2");
		DynObjEnemySimple enemy = (DynObjEnemySimple)Play.Figures(ObjectType.Enemy2)[0];
		Assert.Equal(new Vector3(2, 0, 2), Play.Tile(enemy));
		Assert.Equal(3, enemy.stun);
		Taps("1 3", "2 3");
		Assert.Equal(new Vector3(2, 0, 2), Play.Tile(enemy));
		Taps("3 3");
		Assert.Equal(new Vector3(3, 0, 2), Play.Tile(enemy));
		Taps("4 3");
		Assert.Equal(GameStatuses.Win, GC.WinStatus);

		Play.Start("ch_1_3");
		// Stepping onto 2 2 directly kills the player.
		Taps("2 2");
		Assert.Equal(GameStatuses.Die, GC.WinStatus);
	}

	[Fact]
	public void ABrushRecoloursAnEnemyAndKillsThePlayer()
	{
		Play.Start("ch_1_3");
		// One tap at 1 2 leaves Enemy2 on 3 2 with 3 lives and X_path movement, and Enemy1 gone.
		Taps("1 2");
		DynObjEnemySimple enemy = (DynObjEnemySimple)Play.Figures(ObjectType.Enemy2)[0];
		Assert.Equal(new Vector3(3, 0, 2), Play.Tile(enemy));
		Assert.Equal(3f, enemy.Lifes);
		Assert.Equal(MoveType.X_path, enemy.GetComponent<EnemyMove>().EnemeyPathfinding);
		Assert.Empty(Play.Figures(ObjectType.Enemy1));

		Play.Start("ch_1_3");
		// Tapping 0 2 at the start of this level is a death.
		Taps("0 2");
		Assert.Equal(GameStatuses.Die, GC.WinStatus);
	}

	[Fact]
	public void TheSwatterKillsInItsFiveTilesAndTheBootPunchesToItsExit()
	{
		Play.Start("ch_1_4");
		// The first two steps are safe. The third, 2 1, kills the player, and the swatter no
		// longer counts as a living figure.
		Taps("1 0", "1 1");
		Assert.Equal(GameStatuses.None, GC.WinStatus);
		Taps("2 1");
		Assert.Equal(GameStatuses.Die, GC.WinStatus);
		Assert.Empty(Play.Figures(ObjectType.EnemySwatter));

		Play.Start("ch_1_4");
		Taps("0 1");
		// From 0 1, the step to 0 2 sends the player to 4 4 with the BotinokPunch sound. One step
		// to 4 3 then wins.
		string output = Play.Capture("tap 0 2");
		Assert.Equal(new Vector3(4, 0, 4), PlayerTile());
		Assert.Contains("[sound] BotinokPunch", output);
		Taps("4 3");
		Assert.Equal(GameStatuses.Win, GC.WinStatus);
	}

	[Fact]
	public void UndoRestoresTheTurnBeforeAndCountsDown()
	{
		Play.Start("ch_1_1");
		Host.Command("click TutorOkButton");
		// An undo with nothing to take back keeps all 5 undos.
		Host.Command("send GameController TryUndo");
		Assert.Equal(5, GC.UndoCount);
		Taps("1 1", "2 1");
		// The undo returns to turn 2: the player is back on 1 1 with one star, two gems remain,
		// one undo is spent and the label shows 4.
		Host.Command("send GameController TryUndo");
		Assert.Equal(2, GC.Turn);
		Assert.Equal(new Vector3(1, 0, 1), PlayerTile());
		Assert.Equal(1, GC.Stars);
		Assert.Equal(2, Play.Figures(ObjectType.Gem).Count);
		Assert.Equal(4, GC.UndoCount);
		Assert.Equal("4", GameObject.Find("UndoLabel").GetComponent<UILabel>().text);
		// With no undos left the call changes nothing.
		GC.UndoCount = 0;
		Host.Command("send GameController TryUndo");
		Assert.Equal(2, GC.Turn);

		Play.Start("ch_1_2");
		Taps("0 1");
		// Undoing the fight brings Enemy1 back.
		Host.Command("send GameController TryUndo");
		Assert.Single(Play.Figures(ObjectType.Enemy1));
		Taps("0 1", "1 1", "2 1", "3 1");
		Assert.Equal(new Vector3(3, 0, 1), PlayerTile());
		Assert.Equal(new Vector3(3, 0, 2), Play.Tile(Play.Figures(ObjectType.Enemy2)[0]));

		Play.Start("ch_1_4");
		Taps("1 0", "1 1", "2 1");
		// An undo after the swatter death lets the level go on to a win by another route.
		Host.Command("send GameController TryUndo");
		Taps("0 0", "0 1", "0 2", "4 3");
		Assert.Equal(GameStatuses.Win, GC.WinStatus);
	}

	[Fact]
	public void TheHintCosts350CoinsAndRestartsFromTheFirstTurn()
	{
		Play.Start("ch_1_1");
		Taps("1 1");
		// With too few coins the hint opens BuyPro and the game stays on turn 2.
		string output = Play.Capture("send GameController TryIdea");
		Assert.True(Play.Active("BuyPro"));
		Assert.Equal(2, GC.Turn);

		OptionController.instance.setPref(GlobalInts.Coins, 400);
		// With 400 coins the hint costs 350, leaving 50. It resets to turn 1 with the player on 0
		// 1 and no stars, and marks 1 1. The mark moves to 2 1 after that step.
		output = Play.Capture("send GameController TryIdea");
		Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(1, GC.Turn);
		Assert.Equal(new Vector3(0, 0, 1), PlayerTile());
		Assert.Equal(0, GC.Stars);
		Assert.Equal(new Vector3(1, 0, 1), Play.Tile(GameObject.Find("TapPointIdea(Clone)").transform));
		Assert.Contains("[social] progress HelpMe", output);
		Taps("1 1");
		Assert.Equal(new Vector3(2, 0, 1), Play.Tile(GameObject.Find("TapPointIdea(Clone)").transform));

		Play.Start("ch_1_2");
		OptionController.instance.setPref(GlobalInts.Coins, 400);
		// A 0.6 second settle returns while the enemies are still moving. The finally puts 3
		// seconds back for the later tests.
		Host.SettleSeconds = 0.6f;
		try { Taps("0 1"); } finally { Host.SettleSeconds = 3f; }
		Assert.Equal(PlayerType.Enemy, GC.PlayerMove);
		// A hint during the enemies' move is refused: the coins stay at 400 and the player stays
		// on 0 1.
		Host.Command("send GameController TryIdea");
		Assert.Equal(400, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(new Vector3(0, 0, 1), PlayerTile());

		Play.Start("ch_1_3");
		OptionController.instance.setPref(GlobalInts.Coins, 400);
		Taps("2 2");
		// After a death the hint restarts the level, and the pit run stuns Enemy2 on 2 2 as
		// before.
		Host.Command("send GameController TryIdea");
		Taps("1 2", "1 2");
		Assert.Equal(new Vector3(2, 0, 2), Play.Tile(Play.Figures(ObjectType.Enemy2)[0]));
	}

	[Fact]
	public void TapPointsSkipWallsAndTheEdgeAndWarpPointsReachBack()
	{
		Play.Start("ch_1_1");
		// At the start there are four ordinary tap points, one of them on 0 0 1.
		Assert.Equal(new HashSet<Vector3> { new Vector3(1, 0, 1), new Vector3(0, 0, 2), new Vector3(0, 0, 0), new Vector3(0, 0, 1) }, new HashSet<Vector3>(TapPoints(0)));
		Taps("1 1", "2 1");
		// After two moves no point is offered at 2 0, but one is at 2 2. A backTurns 1 point sits
		// at 1 0, next to where the player stood one turn back.
		Assert.DoesNotContain(new Vector3(2, 0, 0), TapPoints(0));
		Assert.Contains(new Vector3(2, 0, 2), TapPoints(0));
		Assert.Contains(new Vector3(1, 0, 0), TapPoints(1));
		Taps("1 0");
		// The reach-back move lands on 1 0 and the turn stays at 3, as it was before the tap. No
		// reach-back points remain after it.
		Assert.Equal(new Vector3(1, 0, 0), PlayerTile());
		Assert.Equal(3, GC.Turn);
		Assert.Equal(PlayerType.Player, GC.PlayerMove);
		Assert.Empty(TapPoints(1));
	}

	[Fact]
	public void SwipePansAndPinchAndWheelZoom()
	{
		Play.Start("ch_1_1");
		Camera cam = Camera.main;
		Vector3 tile = cam.WorldToScreenPoint(new Vector3(1, 0, 1));
		// A horizontal swipe moves the tile right on screen with y unchanged to 3 decimals. A
		// vertical swipe moves it up with x unchanged.
		Host.Command("swipe 100 0");
		Assert.True(cam.WorldToScreenPoint(new Vector3(1, 0, 1)).x > tile.x);
		Assert.Equal(tile.y, cam.WorldToScreenPoint(new Vector3(1, 0, 1)).y, 3);
		tile = cam.WorldToScreenPoint(new Vector3(1, 0, 1));
		Host.Command("swipe 0 100");
		Assert.Equal(tile.x, cam.WorldToScreenPoint(new Vector3(1, 0, 1)).x, 3);
		Assert.True(cam.WorldToScreenPoint(new Vector3(1, 0, 1)).y > tile.y);
		// The orthographic size goes to 3.2 after pinch -40, to 3.1 after a 0.1 scroll, and back
		// to 3 after a large pinch.
		Host.Command("pinch -40");
		Assert.Equal(3.2f, cam.orthographicSize, 3);
		Host.Command("scroll 0.1");
		Assert.Equal(3.1f, cam.orthographicSize, 3);
		Host.Command("pinch 400");
		Assert.Equal(3f, cam.orthographicSize, 3);

		// Screen is shared static state, so the finally restores the height of 768. At 640, the
		// zoom set by a pinch holds over the next frame and is below 3.
		Screen.height = 640;
		try
		{
			Play.Start("ch_1_2");
			Host.Command("pinch 40");
			float size = Camera.main.orthographicSize;
			Engine.Step(Engine.FrameTime);
			Assert.Equal(size, Camera.main.orthographicSize);
			Assert.True(size < 3);
		}
		finally { Screen.height = 768; }
	}

	[Fact]
	public void PauseStopsTimeAndInput()
	{
		Play.Start("ch_1_2");
		// Pausing sets timeScale to 0, and taps are ignored until the game is unpaused.
		Host.Command("send GameController PauseGame true");
		Assert.Equal(0f, Time.timeScale);
		Taps("0 1");
		Assert.Equal(new Vector3(0, 0, 2), PlayerTile());
		Host.Command("send GameController PauseGame false");
		Taps("0 1");
		Assert.Equal(new Vector3(0, 0, 1), PlayerTile());
	}

	[Fact]
	public void TheTutorialOpensOnLevelOneOnly()
	{
		Play.Start("ch_1_1");
		// The tutorial panel hides the main panel until OK is clicked, and ch_1_2 opens without
		// it.
		Assert.True(Play.Active("TutorPanel1"));
		Assert.False(Play.Active("GameMainP"));
		Host.Command("click TutorOkButton");
		Assert.True(Play.Active("GameMainP"));
		Host.Command("load ch_1_2");
		Assert.False(Play.Active("TutorPanel1"));
	}

	[Fact]
	public void RestartReloadsTheLevelAfterDeath()
	{
		Play.Start("ch_1_3");
		Taps("2 2");
		Assert.True(Play.Active("GameDieP"));
		// Reload restarts ch_1_3 in the same state as a fresh start.
		Host.Command("send RestartButton Reload");
		Assert.Equal("ch_1_3", Application.loadedLevelName);
		Assert.Equal(GameStatuses.None, GC.WinStatus);
		Assert.Equal(new Vector3(1, 0, 2), PlayerTile());
		Assert.True(Play.Active("GameMainP"));
		Taps("1 3");
		Assert.Equal(new Vector3(1, 0, 3), PlayerTile());
	}

	[Fact]
	public void OptionPrefsAreCachedAfterTheirFirstRead()
	{
		Play.Start("loader");
		// The first read caches 4 and ignores the default of 9. The 7 written straight to
		// PlayerPrefs afterwards is not seen.
		PlayerPrefs.SetInt("IdeaCount", 4);
		Assert.Equal(4, OptionController.instance.getPref(GlobalInts.IdeaCount, 9));
		PlayerPrefs.SetInt("IdeaCount", 7);
		Assert.Equal(4, OptionController.instance.getPref(GlobalInts.IdeaCount));
		// addPref writes the cached value plus 2, which is 6, through to PlayerPrefs.
		OptionController.instance.addPref(GlobalInts.IdeaCount, 2);
		Assert.Equal(6, PlayerPrefs.GetInt("IdeaCount"));
		// The string-key setter writes PlayerPrefs without touching the cached enum value. The
		// enum read still gives 6, while the string read gives 1.
		OptionController.instance.setPref("IdeaCount", 1);
		Assert.Equal(6, OptionController.instance.getPref(GlobalInts.IdeaCount));
		Assert.Equal(1, OptionController.instance.getPref("IdeaCount", 0));
	}
}
