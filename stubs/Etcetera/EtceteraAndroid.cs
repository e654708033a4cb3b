// Stand-in for the Etcetera Android plugin: prints the review prompt instead of showing it.
using System;

public static class EtceteraAndroid {
	public static void askForReview(int daysUntilPrompt, int launchesUntilPrompt, int remindInterval, string title, string message, bool option) {
		Console.WriteLine("[review] " + title + ": " + message);
	}
}
