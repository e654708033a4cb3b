// Stand-in for the engine's Resources: loads <dataPath>/Resources/<path>.<any extension> once and keeps it as an asset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path, Type type)
		{
			string key = type.FullName + ":" + path;
			Object asset;
			if (loaded.TryGetValue(key, out asset)) return asset;
			string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
			string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
			if (files.Length == 0) return null;
			string name = Path.GetFileName(path);
			if (type == typeof(TextAsset)) asset = new TextAsset(name, File.ReadAllText(files[0]));
			else if (typeof(Component).IsAssignableFrom(type)) asset = Engine.Prefab(name).AddComponent(type);
			else
			{
				// For other types the file is never read and the fields stay at their defaults;
				// Unity loads the asset's data.
				asset = (Object)Activator.CreateInstance(type, true);
				asset.name = name;
			}
			loaded[key] = asset;
			return asset;
		}
	}
}
