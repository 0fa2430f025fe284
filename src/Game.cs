/*
 * Holds game-wide settings and state as static fields shared across scenes. These include stage,
 * state, arrow counts per difficulty, timing, ad counters, theme and the PlayerPrefs keys for each
 * difficulty's saved progress.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
    public static int currentStage = 1;
    public static GameEnum.GameState currentState;
    public static int arrowCount = 5;
    public static int hardLevelArrowCount = 1;
    public static int mediumlevelArrowCount = 3;
    public static int easyLevelArrowCount = 5;
    public static int totalScore = 1000;
    public static string leaderboardID = "YOUR_LEADERBOARD_ID";
    /// <summary>
    /// Seconds allowed per arrow; GameController multiplies it by arrowCount to set the stage
    /// timer.
    /// </summary>
    public static int shootTimePerArrow = 7;
    public static int gameOverAdsCounter;
    public static int mainMenuAdsCounter;
    public static GameEnum.Theme currentTheme;
    public static bool showPath;
    public static string easyModePlayerPrefKey = "EasyModeProgress";
    public static string mediumModePlayerPrefsKey = "MediumModeProgress";
    public static string hardModePlayerPrefsKey = "HardModeProgress";
    public static GameEnum.VideoWatchState currentWatchingState;
}
