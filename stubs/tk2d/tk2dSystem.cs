// Stand-in for tk2d's system settings: the asset platform ("2x", "4x") sprites load for.
public static class tk2dSystem {
	public static string CurrentPlatform;
}
