/*
 * Groups the game's enums together with the current difficulty, which defaults to Easy.
 */
using UnityEngine;
public class GameEnum : MonoBehaviour
{
    /// <summary>
    /// Values index BackgroundManager's sprite array, so their order must match that array.
    /// </summary>
    public enum Theme
    {
        Field,
        Desert,
        Snow,
        Classic
    }

    public enum GameState
    {
        Start,
        Playing,
        NextLevel,
        GameOver
    }

    public enum GameType
    {
        Easy,
        Medium,
        Hard
    }

    public static GameType currentGameType = GameType.Easy;

    public enum VideoWatchState
    {
        NotWatched,
        Watching,
        Watched
    }

    public enum Colors
    {
        /// <summary>
        /// Means no colored target was hit. Passing it to HatTrick resets the streak.
        /// </summary>
        None,
        Yellow,
        Red,
        Blue,
        Black
    }
}
