/*
 * Checks the level tools and the test scene: level export, clear and reimport, level list sorting,
 * floor laying, land tile rotation, the test scene's GUI buttons, the debug label, the projected
 * seeker and pooled star effects. Most tools are run by setting a public flag with a set command.
 * The tests then expect that flag back at false once the work is done.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolTests
{
	/// <summary>
	/// Sorted type-and-tile strings of every figure and exit, so two boards compare equal whatever
	/// order the scene returns objects in.
	/// </summary>
	static List<string> Board()
	{
		List<string> found = new List<string>();
		foreach (DynObjBasic d in Object.FindObjectsOfType(typeof(DynObjBasic))) found.Add(d.TypeObject + " " + Play.Tile(d));
		foreach (TPOut exit in Object.FindObjectsOfType(typeof(TPOut))) found.Add("out " + Play.Tile(exit));
		found.Sort();
		return found;
	}

	[Fact]
	public void LevelExportClearAndReimportRoundTrip()
	{
		Play.Start("ch_1_4");
		List<string> before = Board();
		string file = Path.Combine(Application.dataPath, "LevelDataFrom", "ch_1_4.txt");
		// The exported file is deleted in the finally so it does not stay under Assets.
		try
		{
			// Export writes the board as text lines: the size, the turn data, and one line per
			// figure or exit.
			Host.Command("set LevelLoader levelToTxt true");
			string[] lines = File.ReadAllLines(file);
			foreach (string line in new[] { "Size 5 5", "turn 3 4 3", "Player 0 0", "Gem 0 1", "EnemySwatter 2 2", "Bot 0 2 4 4", "Exit 4 3" })
				Assert.Contains(line, lines);

			// Clearing removes every tile and figure. Reloading the exported file rebuilds 26
			// tiles and the same six entries.
			Host.Command("set LevelLoader ClearLevelNow true");
			Assert.Empty(GameObject.FindGameObjectsWithTag("tile"));
			Assert.Empty(Board());

			Host.Command("set LevelLoader LvlFile LevelDataFrom/ch_1_4.txt");
			Host.Command("set LevelLoader LevelFromFileNow true");
			Assert.Equal(26, GameObject.FindGameObjectsWithTag("tile").Length);
			Assert.Equal(before, Board());
			Assert.Equal(6, before.Count);
		}
		finally { File.Delete(file); }
	}

	[Fact]
	public void LevelListSortsByName()
	{
		Play.Start("ch_1_1");
		LoadLevelController loader = Play.Find<LoadLevelController>();
		// Before sorting, the list starts with ch_1_4. The mytest flag sorts it by name and clears
		// itself.
		Assert.Equal("ch_1_4", loader.ListLvlFile[0].name);
		Host.Command("set LevelLoader mytest true");
		Assert.Equal(new[] { "ch_1_1", "ch_1_2", "ch_1_3", "ch_1_4" }, loader.ListLvlFile.Select(t => t.name));
		Assert.False(loader.mytest);
	}

	[Fact]
	public void FloorCreationLaysACheckerboardOfPrefabs()
	{
		Play.Start("test");
		Host.Command("set FloorCreator CreateFloor true");
		// Only instantiated Floor prefabs count. There are six, each on its own cell of the 2 by 3
		// grid with x 0..1 and z 0..2.
		List<GameObject> floors = Engine.SceneObjects().Where(g => g.name.StartsWith("Floor") && g.name.EndsWith("(Clone)")).ToList();
		Assert.Equal(6, floors.Count);
		Assert.Equal(6, floors.Select(g => g.transform.position).Distinct().Count());
		foreach (GameObject floor in floors)
		{
			Vector3 at = floor.transform.position;
			Assert.InRange(at.x, 0, 1);
			Assert.InRange(at.z, 0, 2);
			// The sixth character of the name is the prefab digit. Cells with even x + z use
			// prefabs 0 to 2 and the rest use 3 and up, so (1, 0, 1) needs a digit below 3.
			int prefab = floor.name[5] - '0';
			Assert.Equal((at.x + at.z) % 2 == 0, prefab < 3);
		}
		Assert.False(Play.Find<FloorCreation>().CreateFloor);
	}

	[Fact]
	public void LandElementRotatesAndRemapsNodes()
	{
		Play.Start("test");
		// One rotation turns the element to 90 degrees about y, leaving NodeT at Type1 and NodeL
		// at None.
		Host.Command("set LandElement Rotate true");
		LandElement land = Play.Find<LandElement>();
		Assert.Equal(90f, land.transform.rotation.eulerAngles.y, 2);
		Assert.Equal(TypeNode.Type1, land.NodeT);
		Assert.Equal(TypeNode.None, land.NodeL);
		Assert.False(land.Rotate);
	}

	[Fact]
	public void TestSceneButtons()
	{
		Play.Start("test");
		Transform grid = GameObject.Find("TestManager").transform;
		UILabel label = GameObject.Find("TestLabel").GetComponent<UILabel>();
		// Add 5 makes 5 children, and Next moves the label on to mode 1. A single Add or Del
		// changes the count by one.
		Host.Command("gui Add 5");
		Assert.Equal(5, grid.childCount);
		Assert.EndsWith("Obj Count 5", label.text);
		Host.Command("gui Next");
		Assert.StartsWith("1 Particles", label.text);
		Host.Command("gui Add");
		Assert.Equal(6, grid.childCount);
		Host.Command("gui Del");
		Assert.Equal(5, grid.childCount);
		// With rotation switched on, only objects added after the switch get RotateObject.
		Host.Command("gui Rotation On/Off");
		Host.Command("gui Add");
		Assert.NotNull(grid.GetChild(5).GetComponent<RotateObject>());
		Assert.Null(grid.GetChild(0).GetComponent<RotateObject>());
		// TimeScale /2 gives 0.5, and Scale*2 doubles the first child's scale to 2.
		Host.Command("gui TimeScale /2");
		Assert.Equal(0.5f, Time.timeScale);
		Host.Command("gui Scale*2");
		Assert.Equal(2f, grid.GetChild(0).localScale.x);
		Host.Command("gui DelAll");
		Assert.Equal(0, grid.childCount);
		Assert.EndsWith("Obj Count 0", label.text);
	}

	[Fact]
	public void GuiTextDebugPutsNewestLineFirst()
	{
		Play.Start("ch_1_1");
		GuiTextDebug.debug("a");
		GuiTextDebug.debug("b");
		// Each new line goes in front of the older ones.
		Assert.StartsWith("b\na\n", GameObject.Find("GuiTextDebug").GetComponent<UILabel>().text);
	}

	[Fact]
	public void ProjectSeekerFollowsThePlayerAndMaterialsSwitch()
	{
		Play.Start("ch_1_2");
		Host.Command("tap 0 1");
		Transform seeker = GameObject.Find("ProjectSeeker").transform;
		Transform player = GameObject.FindWithTag("Player").transform;
		Assert.Equal(new Vector3(0, 0, 1), Play.Tile(player));
		// The seeker tracks the player's x and z at a height of 0.01. ChangeMaterial 1 switches
		// the seeker and the enemy to their second materials.
		Assert.Equal(new Vector3(player.position.x, 0.01f, player.position.z), seeker.position);
		Assert.Equal("SeekerNormal", seeker.GetComponent<Renderer>().sharedMaterial.name);
		Host.Command("send ProjectSeeker ChangeMaterial 1");
		Assert.Equal("SeekerDanger", seeker.GetComponent<Renderer>().sharedMaterial.name);
		Renderer enemy = GameObject.Find("Enemy1(Clone)").GetComponent<Renderer>();
		Assert.Equal("EnemyRed", enemy.sharedMaterial.name);
		Host.Command("send Enemy1(Clone) ChangeMaterial 1");
		Assert.Equal("EnemyPurple", enemy.sharedMaterial.name);
	}

	[Fact]
	public void StarEffectPlaysAndReturnsToThePool()
	{
		Play.Start("ch_1_1");
		// Collecting a star plays its sound and spawns the effect on the star's tile. After 2
		// seconds the effect is despawned and inactive, and the next star reuses the same
		// transform from the Effects pool.
		Assert.Contains("[sound] CollectStar", Play.Capture("tap 1 1"));
		Transform effect = Engine.SceneObjects().Single(g => g.name == "StarCollect(Clone)").transform;
		Assert.Equal(new Vector3(1, 0, 1), Play.Tile(effect));
		Host.Command("wait 2");
		Assert.False(PoolManager.Pools["Effects"].IsSpawned(effect));
		Assert.False(effect.gameObject.activeSelf);
		Host.Command("tap 2 1");
		Assert.Same(effect, Engine.SceneObjects().Single(g => g.name == "StarCollect(Clone)").transform);
	}
}
