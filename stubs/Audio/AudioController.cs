// Stand-in for the audio toolkit's AudioController: prints each sound it is asked to play.
using System;

public static class AudioController {
	public static void Play(string audioID) {
		Console.WriteLine("[sound] " + audioID);
	}
}
