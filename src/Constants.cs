/// <summary>
/// Static lookup tables: eight background names, one leaderboard id, eight unlock prices rising
/// from 0 to 4000, and two three-entry GlobalInts key lists.
/// </summary>
public static class Constants {
	public static string[] BGBaseNames = new string[] { "bg_ch_0", "bg_ch_1", "bg_ch_2", "bg_ch_3", "bg_ch_4", "bg_ch_5", "bg_ch_6", "bg_ch_7" };

	public static string[] Leaderboards = new string[] { "leaderboard_challenge" };

	public static int[] PriceUnlock = new int[] { 0, 1000, 1500, 2000, 2500, 3000, 3500, 4000 };

	public static GlobalInts[] ChapsGI = new GlobalInts[] { GlobalInts.FirstChap, GlobalInts.SeconndChap, GlobalInts.ThirdChap };

	public static GlobalInts[] GoldenChapsGI = new GlobalInts[] { GlobalInts.GoldenFirstChap, GlobalInts.GoldenSeconndChap, GlobalInts.GoldenThirdChap };
}
