// Stand-in for the ad service's banner: prints that it was shown instead of showing an ad.
using System;

public static class AdBanner {
	public static void Show() {
		Console.WriteLine("[ads] banner shown");
	}
}
