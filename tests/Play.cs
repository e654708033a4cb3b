// Test helpers: start a scene of the example host from the checkout's Assets/ and find what the tests touch.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	/// <summary>
	/// Walks up from the test binary's directory to the first one holding Assets/Levels and points
	/// dataPath there. Seeding Random with 7 makes each start replay the same random choices.
	/// </summary>
	public static void Start(string scene)
	{
		string dir = System.AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "Assets", "Levels"))) dir = Path.GetDirectoryName(dir);
		Application.dataPath = Path.Combine(dir, "Assets");
		UnityEngine.Random.seed = 7;
		Host.Start(scene);
	}

	public static T Find<T>() where T : Object { return Object.FindObjectOfType(typeof(T)) as T; }

	public static bool Active(string name) { return GameObject.Find(name) != null; }

	/// <summary>
	/// Routes Console.Out to a buffer while the commands run and restores it in the finally, even
	/// if a command throws.
	/// </summary>
	public static string Capture(params string[] commands)
	{
		StringWriter output = new StringWriter();
		System.IO.TextWriter console = System.Console.Out;
		System.Console.SetOut(output);
		try { foreach (string command in commands) Host.Command(command); }
		finally { System.Console.SetOut(console); }
		return output.ToString();
	}

	public static List<DynObjBasic> Figures(ObjectType type)
	{
		List<DynObjBasic> found = new List<DynObjBasic>();
		foreach (DynObjBasic figure in Object.FindObjectsOfType(typeof(DynObjBasic)))
			if (figure.TypeObject == type && figure.Lifes > 0) found.Add(figure);
		return found;
	}

	/// <summary>
	/// Rounds x and z to whole tiles and sets y to zero: (1.6, 0.3, 2.4) gives (2, 0, 2).
	/// </summary>
	public static Vector3 Tile(Component c) { return new Vector3(Mathf.RoundToInt(c.transform.position.x), 0, Mathf.RoundToInt(c.transform.position.z)); }
}
