/// <summary>
/// The state of the current run, shared by the scenes. levelNo is 1-based and outlives a run:
/// LevelSelectionScript reads it after a return to the main menu.
/// </summary>
public static class GameConstants
{
    public static int carNo;
    public static int levelNo;
    public static bool levelComplete;
    public static bool isGameOver;
    public static bool isGameStarted;
    public static bool timeup;
    public static bool levelFailed;
    public static bool videoLoaded;
    public static bool goingToLevelSelection;
    public static bool OnVeryStart = true;

    /// <summary>Clears a finished run's flags on the way back to the main menu.</summary>
    public static void ResetAllStatic()
    {
        ResetAllStatic2();
    }

    /// <summary>Clears a finished run's flags before the next or the same order is played.</summary>
    public static void ResetAllStatic2()
    {
        levelComplete = false;
        isGameOver = false;
        isGameStarted = false;
        timeup = false;
        levelFailed = false;
    }
}
