// Test helpers: start a scene of the example host from the checkout's Assets/ and find what the jobs touch.
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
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
}
