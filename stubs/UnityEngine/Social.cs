// Stand-in for the engine's Social (the sign-in and achievement service): prints each report and answers true.
using System;
using System.Globalization;

namespace UnityEngine
{
	public static class Social
	{
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Console.WriteLine("[social] progress " + achievementID + " " + progress.ToString(CultureInfo.InvariantCulture));
			if (callback != null) callback(true);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Console.WriteLine("[social] score " + score + " " + board);
			if (callback != null) callback(true);
		}
	}
}
