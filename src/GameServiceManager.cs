using UnityEngine;

/// <summary>
/// Google Play games services. It survives scene loads.
/// </summary>
public class GameServiceManager : MonoBehaviour
{
    public static GameServiceManager instance;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void SubmitScoreByLeaderBoardID(string leaderboardID, int score)
    {
        SA.Common.Pattern.SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById(leaderboardID, score);
    }
}
