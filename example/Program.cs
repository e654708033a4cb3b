// The example host: plays the engine player's part. It registers the scenes, loads one, then reads commands
// from standard input, runs the frame loop and prints the state after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// SettleSeconds is the only state; it is read by Start and by every Command except wait.
/// </summary>
public static class Host
{
	/// <summary>
	/// Seconds handed to Engine.Run after the scene starts and after each command other than wait;
	/// 3 by default.
	/// </summary>
	public static float SettleSeconds = 3f;

	/// <summary>
	/// Register runs after Engine.Reset and before LoadScene, which names one of the scenes
	/// Register added; Run then settles the new scene for SettleSeconds.
	/// </summary>
	public static void Start(string scene)
	{
		Engine.Reset();
		Scenes.Register();
		Engine.LoadScene(scene);
		Engine.Run(SettleSeconds);
	}

	public static void Main(string[] args)
	{
		// Both the thread default and the current culture are set to invariant, so numbers printed
		// by State and parsed by F use '.' whatever the machine locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The first argument names the starting scene; with none, the loader scene starts, which
		// Scenes points on to menu.
		Start(args.Length > 0 ? args[0] : "loader");
		Console.WriteLine(State());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Input stops at end of stream or a trimmed 'quit'; blank lines are skipped without
			// printing state.
			if (line.Trim() == "quit") break;
			if (line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			// A failing command prints its message and the loop goes on; the state is printed
			// either way.
			try { Command(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
			Console.WriteLine(State());
		}
		Engine.Quit();
	}

	public static void Command(string line)
	{
		// Split on spaces with empty runs dropped: w[0] is the verb, e.g. 'send Obj M 2' gives w =
		// {send, Obj, M, 2}.
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (w[0])
		{
		case "tap":
			// tap x z: the world point at height 0.1 over board cell (x, z) is turned into screen
			// space through the main camera and pressed without moving.
			Press(Camera.main.WorldToScreenPoint(new Vector3(F(w[1]), 0.1f, F(w[2]))), Vector3.zero);
			break;
		case "swipe":
			// swipe dx dy: drag from the screen center, which integer division puts at (400, 300)
			// on an 800 by 600 screen.
			Press(new Vector3(Screen.width / 2, Screen.height / 2, 0), new Vector3(F(w[1]), F(w[2]), 0));
			break;
		case "pinch":
			Pinch(F(w[1]));
			break;
		case "scroll":
			Input.scrollWheel = F(w[1]);
			Engine.Step(Engine.FrameTime);
			break;
		case "click":
			Find(w[1]).SendMessage("OnClick");
			break;
		case "send":
			// Everything after the method name is rejoined with single spaces into one argument;
			// with nothing there, null is sent.
			Send(Find(w[1]), w[2], w.Length > 3 ? string.Join(" ", w, 3, w.Length - 3) : null);
			break;
		case "set":
			Set(Find(w[1]), w[2], string.Join(" ", w, 3, w.Length - 3));
			break;
		case "gui":
			GUI.Press(string.Join(" ", w, 1, w.Length - 1));
			Engine.Step(Engine.FrameTime);
			break;
		case "load":
			Application.LoadLevel(w[1]);
			break;
		case "wait":
			Engine.Run(F(w[1]));
			// wait returns early, so only its own duration runs and SettleSeconds is not added.
			return;
		default:
			throw new ArgumentException("unknown command " + w[0]);
		}
		Engine.Run(SettleSeconds);
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) throw new ArgumentException("no active object " + name);
		return go;
	}

	/// <summary>
	/// Three frames: button down at 'at', held while the pointer moves by 'move', then released at
	/// the moved spot; tap passes a zero move.
	/// </summary>
	static void Press(Vector3 at, Vector3 move)
	{
		Input.mousePosition = at;
		Input.SetMouseButton(true);
		Engine.Step(Engine.FrameTime);
		Input.mousePosition = at + move;
		Engine.Step(Engine.FrameTime);
		Input.SetMouseButton(false);
		Engine.Step(Engine.FrameTime);
	}

	/// <summary>
	/// Two touches 100 px apart around the center, then each moved out by spread/2: spread 40 puts
	/// them at center ±70, 140 apart; the cleared touches show only in the next frame Command runs.
	/// </summary>
	static void Pinch(float spread)
	{
		Vector2 center = new Vector2(Screen.width / 2, Screen.height / 2);
		Input.touches = new[] { new Touch { position = center - new Vector2(50, 0) }, new Touch { position = center + new Vector2(50, 0) } };
		Engine.Step(Engine.FrameTime);
		Input.touches = new[] { new Touch { position = center - new Vector2(50 + spread / 2, 0) }, new Touch { position = center + new Vector2(50 + spread / 2, 0) } };
		Engine.Step(Engine.FrameTime);
		Input.touches = new Touch[0];
	}

	/// <summary>
	/// Enums parse by member name, a TextAsset is read from a path under Application.dataPath and
	/// named after the file without extension, and anything else goes through ChangeType with
	/// invariant culture.
	/// </summary>
	static object Convert(string text, Type type)
	{
		if (type.IsEnum) return Enum.Parse(type, text);
		if (type == typeof(TextAsset)) return new TextAsset(System.IO.Path.GetFileNameWithoutExtension(text), System.IO.File.ReadAllText(System.IO.Path.Combine(Application.dataPath, text)));
		return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The argument type comes from the first class, walking each component's type up through its
	/// bases, that declares a one-parameter method of that name; if none does, the message goes out
	/// with null.
	/// </summary>
	static void Send(GameObject go, string method, string arg)
	{
		object value = null;
		if (arg != null)
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
				for (Type t = mb.GetType(); t != null && value == null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == method && m.GetParameters().Length == 1) value = Convert(arg, m.GetParameters()[0].ParameterType);
		go.SendMessage(method, value);
	}

	/// <summary>
	/// Type.GetField without flags finds only public fields; the first component that has the field
	/// gets the converted value, and if none has it an ArgumentException is thrown.
	/// </summary>
	static void Set(GameObject go, string field, string text)
	{
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
		{
			FieldInfo f = mb.GetType().GetField(field);
			if (f == null) continue;
			f.SetValue(mb, Convert(text, f.FieldType));
			return;
		}
		throw new ArgumentException("no field " + field + " on " + go.name);
	}

	public const string Legend = "legend: P player, R red enemy, U purple enemy, S swatter, x corpse, * star, O pit, B brush, K boot, k boot exit, E exit, + tap point, 1-3 warp point, ? hint, . floor";

	/// <summary>
	/// Lists the scene, the board when a GameController with positive mapSizeX exists, each active
	/// panel by PanelId or popup id, each active non-empty label with line breaks shown as ' | ',
	/// and the Coins pref (0 when unset).
	/// </summary>
	public static string State()
	{
		StringBuilder s = new StringBuilder();
		s.AppendLine("scene: " + Application.loadedLevelName);
		GameController gc = UnityEngine.Object.FindObjectOfType(typeof(GameController)) as GameController;
		if (gc != null && gc.mapSizeX > 0) Board(gc, s);
		List<string> panels = new List<string>(), labels = new List<string>();
		foreach (GameObject go in Engine.SceneObjects())
		{
			if (!go.activeInHierarchy) continue;
			SimplePanel panel = go.GetComponent<SimplePanel>();
			if (panel != null) panels.Add(panel.PanelId != PanelsList.None ? panel.PanelId.ToString() : "popup " + panel.PopupId);
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && !string.IsNullOrEmpty(label.text)) labels.Add(go.name + "=" + label.text.Replace("\n", " | "));
		}
		s.AppendLine("panels: " + string.Join(", ", panels));
		s.AppendLine("labels: " + string.Join("; ", labels));
		s.Append("coins: " + PlayerPrefs.GetInt(GlobalInts.Coins.ToString(), 0));
		return s.ToString();
	}

	static void Board(GameController gc, StringBuilder s)
	{
		// Cells are indexed [x, z] and all start as '.'; later writes overwrite earlier ones, so
		// drawing order sets which symbol wins.
		char[,] cells = new char[gc.mapSizeX, gc.mapSizeZ];
		for (int x = 0; x < gc.mapSizeX; x++)
			for (int z = 0; z < gc.mapSizeZ; z++) cells[x, z] = '.';
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("TapPoint"))
			Put(cells, go.transform.position, "?+123"[go.GetComponent<ClickOnTapPoint>().backTurns + 1]);
		foreach (TPOut exit in UnityEngine.Object.FindObjectsOfType(typeof(TPOut))) Put(cells, exit.transform.position, 'k');
		// Pass 0 draws living non-figures and dead figures as 'x'; pass 1 draws living figures so
		// they sit on top; dead non-figures are never drawn.
		foreach (int pass in new[] { 0, 1 })
			foreach (DynObjBasic dob in UnityEngine.Object.FindObjectsOfType(typeof(DynObjBasic)))
			{
				bool figure = dob.TypeObject == ObjectType.Player || dob.TypeObject == ObjectType.Enemy1 || dob.TypeObject == ObjectType.Enemy2 || dob.TypeObject == ObjectType.EnemySwatter;
				if ((figure && dob.Lifes > 0) != (pass == 1) || (!figure && dob.Lifes <= 0)) continue;
				// Indexed by the ObjectType integer value, so this string's order has to follow
				// that enum's declaration order.
				char c = "PR*OBEKUSO"[(int)dob.TypeObject];
				Put(cells, dob.transform.position, dob.Lifes > 0 ? c : 'x');
			}
		s.AppendLine(Legend);
		// Rows go from the highest z down, so z grows upward; the footer prints x modulo 10, so
		// column 12 shows '2'.
		for (int z = gc.mapSizeZ - 1; z >= 0; z--)
		{
			s.Append("z" + z + " ");
			for (int x = 0; x < gc.mapSizeX; x++) s.Append(' ').Append(cells[x, z]);
			s.AppendLine();
		}
		s.Append("   ");
		for (int x = 0; x < gc.mapSizeX; x++) s.Append(' ').Append(x % 10);
		s.AppendLine(" x");
		s.AppendLine("turn " + gc.Turn + ", move " + gc.PlayerMove + ", stars " + gc.Stars + "/" + gc.MaxScore + ", undo " + gc.UndoCount + ", status " + gc.WinStatus + (gc.isPaused ? ", paused" : ""));
	}

	static void Put(char[,] cells, Vector3 at, char c)
	{
		// Positions round to the nearest cell, e.g. (2.6, y, -0.4) gives x 3, z 0; cells outside
		// the map are dropped.
		int x = Mathf.RoundToInt(at.x), z = Mathf.RoundToInt(at.z);
		if (x >= 0 && z >= 0 && x < cells.GetLength(0) && z < cells.GetLength(1)) cells[x, z] = c;
	}
}
