/// <summary>
/// Values shared between scenes: the level chosen and opened, the wave counter and the scene to load.
/// </summary>
public static class Constant {

	public static int EnemyTaskLevelBase;
	public static int Selected_Level = 1;
	public static int currentLevel = 1;
	public static int NumberOfLeveUnlock;
	// Set by the complete dialog's next button, so the home screen skips its intro.
	public static bool Isnext;
	// The scene the loading scene opens.
	public static string CurrentScene;

	public static string GameplayScreen = "GameplayScreen";
	public static string HomeScreen = "HomeScreen";
	public static string LoadingScreen = "LoadingScreen";
}
