// The example host's scenes: what the engine's scene and prefab files would hold, built in code.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Scene builders that create objects and components in code; prefabs come from Engine.Prefab, and
/// several values set here are read back by Host.State and Host.Board.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Layer of the tap point prefabs; Level's input mask 1 &lt;&lt; 8 = 256 selects only this
	/// layer.
	/// </summary>
	public const int TapLayer = 8;

	/// <summary>
	/// Scenes registered by name: loader, menu, one per level file under its file name, Challange
	/// for challenge mode, and test.
	/// </summary>
	public static void Register()
	{
		Engine.AddScene("loader", Loader);
		Engine.AddScene("menu", Menu);
		foreach (string level in LevelNames())
		{
			// A copy so that each lambda keeps its own level name.
			string name = level;
			Engine.AddScene(name, () => Level(name, false));
		}
		Engine.AddScene("Challange", () => Level(null, true));
		Engine.AddScene("test", TestScene);
	}

	/// <summary>
	/// Level files are ch_*.txt under Application.dataPath/Levels, sorted numerically by the part
	/// after the last underscore, so ch_1_10 comes after ch_1_9 and not after ch_1_1.
	/// </summary>
	public static List<string> LevelNames()
	{
		List<string> names = new List<string>();
		foreach (string file in Directory.GetFiles(Path.Combine(Application.dataPath, "Levels"), "ch_*.txt"))
			names.Add(Path.GetFileNameWithoutExtension(file));
		names.Sort((a, b) => Number(a).CompareTo(Number(b)));
		return names;
	}

	/// <summary>
	/// ch_1_12 gives 12; a name whose last part is not an integer throws FormatException.
	/// </summary>
	static int Number(string level) { return int.Parse(level.Substring(level.LastIndexOf('_') + 1)); }

	static TextAsset LevelAsset(string name)
	{
		return new TextAsset(name, File.ReadAllText(Path.Combine(Application.dataPath, "Levels", name + ".txt")));
	}

	static GameObject Obj(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	static UILabel Label(string name, Transform parent, string text)
	{
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Each panel object is named after its page id, or after its popup id when the page is None;
	/// it is added to the manager's list and left inactive, so PanelManager decides what shows.
	/// </summary>
	static T Panel<T>(PanelManager manager, PanelsList id, PanelsListPOPUP popup) where T : SimplePanel
	{
		GameObject go = Obj(id != PanelsList.None ? id.ToString() : popup.ToString(), manager.transform);
		T panel = go.AddComponent<T>();
		panel.PanelId = id;
		panel.PopupId = popup;
		manager.Panels.Add(panel);
		go.SetActive(false);
		return panel;
	}

	/// <summary>
	/// Every button also gets UIButtonSoundAC, added before the requested component.
	/// </summary>
	static T Button<T>(string name, Transform parent) where T : Component
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<UIButtonSoundAC>();
		return go.AddComponent<T>();
	}

	static UISceneRun SceneButton(string name, Transform parent, string scene)
	{
		UISceneRun run = Button<UISceneRun>(name, parent);
		run.SceneName = scene;
		return run;
	}

	static UIMenuButton MenuButton(string name, Transform parent, PanelsList target)
	{
		UIMenuButton button = Button<UIMenuButton>(name, parent);
		button.ActivePanel = target;
		return button;
	}

	/// <summary>
	/// Each clip gets 12 frames at 24 fps.
	/// </summary>
	static tk2dSpriteAnimation Lib(string name, params string[] clips)
	{
		tk2dSpriteAnimation lib = Engine.Prefab(name).AddComponent<tk2dSpriteAnimation>();
		lib.clips = new tk2dSpriteAnimationClip[clips.Length];
		for (int i = 0; i < clips.Length; i++)
			lib.clips[i] = new tk2dSpriteAnimationClip { name = clips[i], frames = 12, fps = 24f };
		return lib;
	}

	/// <summary>
	/// The runner sits on the prefab and the tk2dAnimatedSprite on a child named sprite, which
	/// AnimationRunner2D finds with GetComponentInChildren; the sprite starts on the first library.
	/// </summary>
	static GameObject Animated(string name, string tag, params tk2dSpriteAnimation[] libs)
	{
		GameObject prefab = Engine.Prefab(name);
		prefab.tag = tag;
		prefab.AddComponent<AnimationRunner2D>().Libs.AddRange(libs);
		Engine.Prefab("sprite", prefab.transform).AddComponent<tk2dAnimatedSprite>().anim = libs[0];
		return prefab;
	}

	/// <summary>
	/// Sets the shared DynObjBasic fields; Lifes is also what Host.Board uses to tell living
	/// objects from dead ones.
	/// </summary>
	static T Figure<T>(GameObject prefab, ObjectType type, PlayerType side, float lifes, int turnPoint) where T : DynObjBasic
	{
		T figure = prefab.AddComponent<T>();
		figure.TypeObject = type;
		figure.PlayerType = side;
		figure.Lifes = lifes;
		figure.TurnPoint = turnPoint;
		return figure;
	}

	/// <summary>
	/// Particle prefab with a 0.6 s duration, plus a runner that plays the given sound.
	/// </summary>
	static Transform Effect(string name, SoundList sound)
	{
		GameObject prefab = Engine.Prefab(name);
		prefab.AddComponent<ParticleSystem>().duration = 0.6f;
		prefab.AddComponent<ParticlesEffectRunner>().PlaySound = sound;
		return prefab.transform;
	}

	static Material Mat(string name) { return new Material { name = name }; }

	/// <summary>
	/// The loader scene holds only a FirstLoader pointed at menu.
	/// </summary>
	static void Loader()
	{
		Obj("FirstLoader", null).AddComponent<FirstLoader>().SceneName = "menu";
	}

	/// <summary>
	/// Builds the menu's UI Root with MainP as start page, the chapter, level, challenge and beta
	/// pages, the DailyPrize chest popup and the BuyPro popup.
	/// </summary>
	static void Menu()
	{
		PanelManager manager = Obj("UI Root", null).AddComponent<PanelManager>();
		manager.StartPanel = PanelsList.MainP;

		UIPanelMainMenu main = Panel<UIPanelMainMenu>(manager, PanelsList.MainP, PanelsListPOPUP.None);
		main.CloudList = new List<GameObject> { Obj("Cloud1", null), Obj("Cloud2", null) };
		foreach (GameObject cloud in main.CloudList) cloud.SetActive(false);
		// Play opens chapter select and, through FlurryOnClick, logs a button event with parameter
		// button = play.
		GameObject play = MenuButton("PlayButton", main.transform, PanelsList.ChapterSelectP).gameObject;
		FlurryOnClick flurry = play.AddComponent<FlurryOnClick>();
		flurry.NameEvent = Events.Button;
		flurry.indexList.Add("button");
		flurry.paramList.Add("play");
		MenuButton("ChallengeButton", main.transform, PanelsList.Challanges);
		MenuButton("BetaButton", main.transform, PanelsList.BetaTestPanel);

		SimplePanel chapters = Panel<SimplePanel>(manager, PanelsList.ChapterSelectP, PanelsListPOPUP.None);
		MenuButton("Chapter1Button", chapters.transform, PanelsList.Chapter1).InCenter = true;
		UIMenuButton chapter2 = MenuButton("Chapter2Button", chapters.transform, PanelsList.Chapter2);
		chapter2.InCenter = true;
		// Chapter 2 needs the unlock_1 pref; its lock button carries NumUnlock 1 and hides its own
		// object.
		chapter2.NeedPrefsInt = true;
		chapter2.KeyPrefsInt = "unlock_1";
		UIUnlockChap unlock = Button<UIUnlockChap>("Chapter2Lock", chapter2.transform);
		unlock.NumUnlock = 1;
		unlock.HideObject = unlock.gameObject;
		unlock.PriceLabel = Label("Chapter2Price", unlock.transform, "");
		MenuButton("ChaptersBackButton", chapters.transform, PanelsList.MainP);

		SimplePanel chapter1 = Panel<SimplePanel>(manager, PanelsList.Chapter1, PanelsListPOPUP.None);
		List<string> levels = LevelNames();
		// One icon per level file in LevelNames order, so icon i+1 is the (i+1)-th level by
		// number; every icon belongs to chapter 1.
		for (int i = 0; i < levels.Count; i++)
		{
			UILvlIcon icon = Button<UILvlIcon>("Level" + (i + 1), chapter1.transform);
			// Each icon also gets a UISceneRun whose SceneName is not set here.
			icon.gameObject.AddComponent<UISceneRun>();
			icon._chap = 1;
			icon._lvl = i + 1;
			icon.Lock = Obj("Lock", icon.transform);
			icon.BG_To_Rotate = Obj("BG", icon.transform).AddComponent<UISprite>();
			icon.BGSprite = icon.BG_To_Rotate;
			icon.Label = Label("Number", icon.transform, "");
			icon.st_1 = Obj("Star1", icon.transform);
			icon.st_2 = Obj("Star2", icon.transform);
			icon.st_3 = Obj("Star3", icon.transform);
		}
		MenuButton("Chapter1BackButton", chapter1.transform, PanelsList.ChapterSelectP);
		Panel<SimplePanel>(manager, PanelsList.Chapter2, PanelsListPOPUP.None);

		UIPanelChallenges challenges = Panel<UIPanelChallenges>(manager, PanelsList.Challanges, PanelsListPOPUP.None);
		challenges.ProgresBar = Obj("ChallengeBar", challenges.transform).AddComponent<UISlider>();
		challenges.LevelNum = Label("ChallengeLevel", challenges.transform, "");
		challenges.ExpNum = Label("ChallengeScore", challenges.transform, "");
		SceneButton("ChallengeStartButton", challenges.transform, "Challange");

		SimplePanel beta = Panel<SimplePanel>(manager, PanelsList.BetaTestPanel, PanelsListPOPUP.None);
		UIBetaVote vote = MenuButton("VoteButton", beta.transform, PanelsList.MainP).gameObject.AddComponent<UIBetaVote>();
		vote.GetComponent<UIMenuButton>().NeedPrefsInt = true;
		vote.transformDif = Obj("Difficulty", beta.transform).transform;
		vote.transformInt = Obj("Interest", beta.transform).transform;
		// Each answer is a UIToggle object with a child label showing the answer text.
		foreach (string answer in new[] { "Easy", "Hard" }) Label("Label", Obj("Dif" + answer, vote.transformDif).transform, answer).transform.parent.gameObject.AddComponent<UIToggle>();
		foreach (string answer in new[] { "Boring", "Fun" }) Label("Label", Obj("Int" + answer, vote.transformInt).transform, answer).transform.parent.gameObject.AddComponent<UIToggle>();

		UIPanelChests chests = Panel<UIPanelChests>(manager, PanelsList.None, PanelsListPOPUP.DailyPrize);
		chests.ChestGrid = Obj("ChestGrid", chests.transform).transform;
		// Four chests placed at x 1 to 4 in the grid, each pointing back to the popup.
		for (int i = 1; i <= 4; i++)
		{
			UIChestButton chest = Button<UIChestButton>("Chest" + i, chests.ChestGrid);
			chest.transform.localPosition = new Vector3(i, 0, 0);
			chest.Panel = chests;
			chest.RewardLabel = Label("Reward", chest.transform, "");
		}
		// The fly-gold object is left inactive and handed to the popup as FlyGoldPrefab; its
		// target is a CoinsCounter under UI Root.
		UIFlyGold gold = Obj("FlyGold", chests.transform).AddComponent<UIFlyGold>();
		gold.Target = Obj("CoinsCounter", manager.transform).transform;
		gold.Target.localPosition = new Vector3(5, 3, 0);
		gold.gameObject.SetActive(false);
		chests.FlyGoldPrefab = gold.gameObject;
		Panel<SimplePanel>(manager, PanelsList.None, PanelsListPOPUP.BuyPro);

		Obj("Logo", null).AddComponent<UILogoAnim>();
		ResolutionSwitchController resolution = Obj("ResolutionSwitch", null).AddComponent<ResolutionSwitchController>();
		resolution.ReferenceAtlases.Add(Obj("GameAtlas", null).AddComponent<UIAtlas>());
		Obj("Background", null).AddComponent<UITexture>().mainTexture = new Texture { name = "Background" };
	}

	/// <summary>
	/// Builds a playable level: UI root starting on GameMainP, GameController, top-down camera, a
	/// loader with its prefabs and level files, input, HUD, the win and lose pages for the mode,
	/// the tutorial and the seeker; challenge mode passes a null file and never reads it.
	/// </summary>
	static void Level(string file, bool challenge)
	{
		PanelManager manager = Obj("UI Root", null).AddComponent<PanelManager>();
		manager.StartPanel = PanelsList.GameMainP;
		Obj("GameController", null).AddComponent<GameController>();
		GameObject cam = Obj("Main Camera", null);
		cam.tag = "MainCamera";
		// Placed at height 10 and turned 90 degrees about x to look straight down on the board,
		// with orthographic size 3.
		cam.transform.position = new Vector3(3, 10, 2);
		cam.transform.rotation = Quaternion.Euler(90, 90, 0);
		cam.AddComponent<Camera>().orthographicSize = 3;

		LoadLevelController loader = Obj("LevelLoader", null).AddComponent<LoadLevelController>();
		loader.parentMainus = Obj("Mainus", null);
		loader.parentWalls = Obj("Walls", null);
		loader.parentStatic = Obj("Static", null);
		loader.parentEnimes = Obj("Enemies", null);
		loader.parentGems = Obj("Gems", null);
		loader.parentPits = Obj("Pits", null);
		loader.parentPlayer = Obj("Dynamic", null);
		loader.parentTeleports = Obj("Teleports", null);
		LevelPrefabs(loader);
		loader.ListLvlFile = new List<TextAsset>();
		// Inserting at 0 reverses LevelNames: with ch_1_1 to ch_1_3 the list holds 3, 2, 1.
		foreach (string level in LevelNames()) loader.ListLvlFile.Insert(0, LevelAsset(level));

		if (challenge)
		{
			loader.isChallange = true;
			loader.Lvl = 0;
			loader.ChallangeLevels = new List<ChallengeData>();
			// Levels whose text contains 'Bot ' are left out of challenges.
			List<string> levels = LevelNames().FindAll(level => !LevelAsset(level).text.Contains("Bot "));
			// Eleven buckets, i from 0 to 10, each holding one level taken cyclically: with 4
			// levels bucket 5 gets levels[1]; at least one level must pass the filter, or the
			// modulo throws.
			for (int i = 0; i <= 10; i++)
			{
				ChallengeData bucket = new ChallengeData();
				bucket.Diff0.Add(LevelAsset(levels[i % levels.Count]));
				loader.ChallangeLevels.Add(bucket);
			}
		}
		else
		{
			// Lvl is the number after the last underscore of the file name.
			loader.Lvl = Number(file);
			loader.LvlFile = LevelAsset(file);
			loader.LevelFromFileNow = true;
			// Runs the loader's Update once now, with LevelFromFileNow set, before input, HUD and
			// seeker are built; the Player lookup at the end of this method comes after it.
			Engine.Send(loader, "Update");
		}

		InputController input = Obj("InputController", null).AddComponent<InputController>();
		// 256, the tap layer; TapPointIdea is put on layer 0, so it falls outside this mask.
		input.mask = 1 << TapLayer;
		input.RayCamera = cam.GetComponent<Camera>();
		// One camera serves both for raycasts and as the moving camera.
		input.MCamera = input.RayCamera;

		SimplePanel hud = Panel<SimplePanel>(manager, PanelsList.GameMainP, PanelsListPOPUP.None);
		// HUD stars numbered 1 to 3, each with an On child.
		for (int i = 1; i <= 3; i++)
		{
			UIStars star = Obj("HudStar" + i, hud.transform).AddComponent<UIStars>();
			star.CurStar = i;
			star.StarSprite = Obj("On", star.transform);
		}
		Label("UndoLabel", hud.transform, "").gameObject.AddComponent<UIUndoLabel>();

		if (challenge)
		{
			UIPanelWinChallange win = Panel<UIPanelWinChallange>(manager, PanelsList.ChallangeWin, PanelsListPOPUP.None);
			win.CoinsLabel = Label("ChallengeWinCoins", win.transform, "");
			SceneButton("NextChallengeButton", win.transform, "Challange");
			UIPanelLoseChallange lose = Panel<UIPanelLoseChallange>(manager, PanelsList.ChallangeLose, PanelsListPOPUP.None);
			lose.CoinsLabel = Label("ChallengeLoseCoins", lose.transform, "");
			SceneButton("LoseMenuButton", lose.transform, "menu");
			SimplePanel die = Panel<SimplePanel>(manager, PanelsList.ChallangeDie, PanelsListPOPUP.None);
			Button<tk2dDemoReloadController>("RestartButton", die.transform);
		}
		else
		{
			WinHudController win = Panel<WinHudController>(manager, PanelsList.GameWinP, PanelsListPOPUP.None);
			win.CoinsLabel = Label("WinCoins", win.transform, "");
			win.CurrentStars = new List<GameObject> { Obj("WinStar1", win.transform), Obj("WinStar2", win.transform), Obj("WinStar3", win.transform) };
			// The next level is ch_1_ followed by Lvl + 1, e.g. Lvl 4 gives ch_1_5; when no such
			// file exists the button goes to menu.
			string next = "ch_1_" + (loader.Lvl + 1);
			SceneButton("NextLevelButton", win.transform, LevelNames().Contains(next) ? next : "menu");
			SceneButton("WinMenuButton", win.transform, "menu");
			DieHudController die = Panel<DieHudController>(manager, PanelsList.GameDieP, PanelsListPOPUP.None);
			Button<tk2dDemoReloadController>("RestartButton", die.transform);
			SceneButton("DieMenuButton", die.transform, "menu");
		}
		SimplePanel tutor = Panel<SimplePanel>(manager, PanelsList.TutorPanel1, PanelsListPOPUP.None);
		MenuButton("TutorOkButton", tutor.transform, PanelsList.GameMainP);
		Panel<SimplePanel>(manager, PanelsList.None, PanelsListPOPUP.BuyPro);

		Label("GuiTextDebug", null, "").gameObject.AddComponent<GuiTextDebug>();
		ProjectSeeker seeker = Obj("ProjectSeeker", null).AddComponent<ProjectSeeker>();
		seeker.gameObject.AddComponent<Renderer>();
		seeker.materials = new[] { Mat("SeekerNormal"), Mat("SeekerDanger") };
		GameObject player = GameObject.FindWithTag("Player");
		// FollowObject is set only when an object tagged Player exists at this point.
		if (player != null) seeker.FollowObject = player.transform;
	}

	/// <summary>
	/// Creates every prefab LoadLevelController uses: board, tile, floor and walls, tap points,
	/// player, both enemies, swatter, pit, brush, star, exit and the boot teleport pair.
	/// </summary>
	static void LevelPrefabs(LoadLevelController loader)
	{
		loader.Mainus = Engine.Prefab("Board");
		loader.ClearTile = Engine.Prefab("Tile");
		loader.ClearTile.tag = "tile";
		loader.ClearTile.AddComponent<TileLogic>();
		loader.FloorsBG = new List<GameObject> { Engine.Prefab("FloorBG") };
		loader.Floors = new List<GameObject> { Engine.Prefab("WallGorizont"), Engine.Prefab("WallVert"), Engine.Prefab("Knopka") };
		// All three floor prefabs get the Wall tag.
		foreach (GameObject wall in loader.Floors) wall.tag = "Wall";
		loader.TapPoints = new List<GameObject>();
		// TapPoints[i] has backTurns i for i from 0 to 3; the hint point uses -1.
		for (int back = 0; back <= 3; back++) loader.TapPoints.Add(TapPoint("TapPoint" + back, back));
		loader.TapPointIdea = TapPoint("TapPointIdea", -1);
		// Layer 0 replaces the tap layer TapPoint set, keeping the hint point out of
		// InputController's mask.
		loader.TapPointIdea.layer = 0;

		tk2dSpriteAnimation playerLib = Lib("PlayerLib", "down", "top", "left", "punch", "die", "unup", "basic_pause", "sit_end", "sit_sad", "sit_sad_sigh", "sit_un_sad", "sit_blink", "up", "fly", "sit_start", "walk_start", "walk", "walk_end", "sit_pause", "sit_sad_pause");
		string[] enemyClips = { "down", "top", "left", "punch", "die", "sleep", "sleep_end", "sleep_pause", "jump", "unjump", "idle", "surprised" };
		tk2dSpriteAnimation redLib = Lib("RedLib", enemyClips), purpleLib = Lib("PurpleLib", enemyClips);
		Transform corpse = Engine.Prefab("Corpse").transform;

		loader.Player = Animated("Player", "Player", playerLib);
		// The player gets 1 life, TurnPoint 1 and one warp point.
		DynObjPlayer player = Figure<DynObjPlayer>(loader.Player, ObjectType.Player, PlayerType.Player, 1, 1);
		player.WarpPoints = 1;
		player.CorpsPref = corpse;
		player.DiePref = Effect("PlayerDie", SoundList.Lose);
		// The flags combine, so the player may move onto Normal and Finish tiles.
		loader.Player.AddComponent<TapPointManager>().MayGoTo = TileType.Normal | TileType.Finish;
		loader.Player.AddComponent<ThirdPersonCamera2>();

		Transform redCorpse = Engine.Prefab("RedCorpse").transform, purpleCorpse = Engine.Prefab("PurpleCorpse").transform;
		Material[] enemyMaterials = { Mat("EnemyRed"), Mat("EnemyPurple") };
		// Each enemy lists both libraries with its own first, so the sprite starts on it and
		// AnimationRunner2D.changeLib can switch to the other.
		loader.Enemy1 = Enemy("Enemy1", ObjectType.Enemy1, redLib, purpleLib, enemyMaterials, new[] { redCorpse, purpleCorpse });
		loader.Enemy2 = Enemy("Enemy2", ObjectType.Enemy2, purpleLib, redLib, enemyMaterials, new[] { redCorpse, purpleCorpse });

		loader.MonsterPit = Animated("Swatter", "Enemy", Lib("SwatterLib", "life", "atTopStart", "atDownStart", "atRightStart", "atLeftStart", "atTopEnd", "atDownEnd", "atRightEnd", "atLeftEnd", "Die"));
		// The swatter gets 10 lives and TurnPoint 0.
		Figure<DynObjEnemyMuhoboi>(loader.MonsterPit, ObjectType.EnemySwatter, PlayerType.Enemy, 10, 0);

		loader.Pit = Animated("Pit", "Pit", Lib("PitLib", "Base", "twooneTile"));
		// The boom prefab is used only as the pit's PitBoomPref.
		GameObject boom = Animated("PitBoom", "Untagged", Lib("BoomLib", "boom"));
		Figure<DynObjPit>(loader.Pit, ObjectType.Pit1, PlayerType.Other, 1, 0).PitBoomPref = boom.transform;

		loader.ColorPit = Animated("Brush", "Pit", Lib("BrushLib", "Ring"));
		Figure<DynObjBrush>(loader.ColorPit, ObjectType.Brush, PlayerType.Other, 1, 0).EffectT = Effect("BrushSplash", SoundList.None);

		loader.Star = Animated("Star", "Gem", Lib("StarLib", "Flip", "WaitSec"));
		Figure<DynObjStars>(loader.Star, ObjectType.Gem, PlayerType.Other, 1, 0).CollectStarPref = Effect("StarCollect", SoundList.CollectStar);

		loader.Exit = Animated("Exit", "Finish", Lib("ExitLib", "Ring"));
		Figure<DynObjExit>(loader.Exit, ObjectType.Exit, PlayerType.Other, 1, 0).MagicPoof = Effect("MagicPoof", SoundList.None);

		// The boot is tagged Pit and serves as the teleport entry; BootExit carries the TPOut that
		// Host.Board marks with 'k'.
		GameObject boot = Animated("Boot", "Pit", Lib("BootLib", "fly", "punch_start", "punch_end"));
		Figure<DynObjBotinok>(boot, ObjectType.Bot, PlayerType.Other, 1, 0).PunchPref = Effect("Punch", SoundList.None);
		GameObject bootExit = Engine.Prefab("BootExit");
		bootExit.tag = "visualObj";
		bootExit.AddComponent<TPOut>();
		loader.TeleportIn = new List<GameObject> { boot };
		loader.TeleportOut = new List<GameObject> { bootExit };
	}

	static GameObject TapPoint(string name, int back)
	{
		GameObject prefab = Engine.Prefab(name);
		prefab.tag = "TapPoint";
		prefab.layer = TapLayer;
		prefab.AddComponent<ClickOnTapPoint>().backTurns = back;
		return prefab;
	}

	/// <summary>
	/// Shared enemy setup: DieColors and DieObj list red, then purple, in the same order, and
	/// IdCurMar picks material 0 for Enemy1, 1 otherwise.
	/// </summary>
	static GameObject Enemy(string name, ObjectType type, tk2dSpriteAnimation lib, tk2dSpriteAnimation other, Material[] materials, Transform[] corpses)
	{
		GameObject prefab = Animated(name, "Enemy", lib, other);
		DynObjEnemySimple enemy = Figure<DynObjEnemySimple>(prefab, type, PlayerType.Enemy, 1, 1);
		enemy.ZzzPref = Effect("Zzz", SoundList.None);
		enemy.FightPref = Effect("Fight", SoundList.Fight);
		enemy.DiePrefRed = Effect("RedDie", SoundList.None);
		enemy.DiePrefPurpure = Effect("PurpleDie", SoundList.None);
		enemy.DieColors = new List<ColorType> { ColorType.Red, ColorType.Purpure };
		enemy.DieObj = new List<Transform>(corpses);
		prefab.AddComponent<EnemyMove>();
		prefab.AddComponent<Renderer>();
		EnemyMaterialRender render = prefab.AddComponent<EnemyMaterialRender>();
		render.materials = materials;
		render.IdCurMar = type == ObjectType.Enemy1 ? 0 : 1;
		return prefab;
	}

	/// <summary>
	/// Test scene: a ManageTestScene whose list holds the sprite, the particle prefab and a null
	/// entry, a label, a 2 by 3 floor creator given six floor prefabs, and one LandElement.
	/// </summary>
	static void TestScene()
	{
		GameObject manager = Obj("TestManager", null);
		manager.AddComponent<GridChildrensInLevel>();
		GameObject sprite = Engine.Prefab("AnimatedSprite");
		tk2dAnimatedSprite animated = sprite.AddComponent<tk2dAnimatedSprite>();
		animated.anim = Lib("TestLib", "idle");
		animated.clipName = "idle";
		GameObject particles = Engine.Prefab("Particles");
		particles.AddComponent<ParticleSystem>().duration = 1f;
		ManageTestScene test = manager.AddComponent<ManageTestScene>();
		test.LGameO = new List<GameObject> { sprite, particles, null };
		test.GutText = Label("TestLabel", null, "").transform;
		FloorCreation floor = Obj("FloorCreator", null).AddComponent<FloorCreation>();
		floor.sizeX = 2;
		floor.sizeZ = 3;
		for (int i = 0; i < 6; i++) floor.Floors.Add(Engine.Prefab("Floor" + i));
		Obj("LandElement", null).AddComponent<LandElement>().NodeL = TypeNode.Type1;
	}
}
