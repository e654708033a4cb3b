// Stand-in for NGUI's Localization: looks keys up in the "Localization" text resource (a KEY,English header, then key,value lines).
using System.Collections.Generic;
using UnityEngine;

public static class Localization {
	/// <summary>
	/// Ignores the selected language and takes all the text after a line's first comma, whereas
	/// NGUI reads the column of the current language.
	/// </summary>
	public static string Get(string key) {
		TextAsset asset = Resources.Load("Localization", typeof(TextAsset)) as TextAsset;
		if (asset == null || asset.text == null) return key;
		Dictionary<string, string> table = Parse(asset.text);
		string value;
		return table.TryGetValue(key, out value) ? value : key;
	}

	static Dictionary<string, string> Parse(string text) {
		Dictionary<string, string> table = new Dictionary<string, string>();
		string[] lines = text.Replace("\r\n", "\n").Split('\n');
		for (int i = 1; i < lines.Length; i++) {
			string line = lines[i].TrimEnd('\r');
			int comma = line.IndexOf(',');
			if (comma <= 0) continue;
			string value = line.Substring(comma + 1);
			if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"') value = value.Substring(1, value.Length - 2).Replace("\"\"", "\"");
			table[line.Substring(0, comma).Trim()] = value;
		}
		return table;
	}
}
