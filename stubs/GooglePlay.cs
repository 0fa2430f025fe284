// Stand-in for the Google Play games services plug-in (SA.Common.Pattern.SA_Singleton and
// GooglePlayManager): it keeps the best submitted score per leaderboard id, and showing a
// leaderboard prints its id and best score.
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class SA_Singleton<T> where T : new()
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                    instance = new T();
                return instance;
            }
        }
    }
}

public class GooglePlayManager : SA.Common.Pattern.SA_Singleton<GooglePlayManager>
{
    readonly Dictionary<string, int> scores = new Dictionary<string, int>();

    public void SubmitScoreById(string leaderboardId, int score)
    {
        if (!scores.ContainsKey(leaderboardId) || scores[leaderboardId] < score)
            scores[leaderboardId] = score;
    }

    public void ShowLeaderBoardById(string leaderboardId)
    {
        int best;
        scores.TryGetValue(leaderboardId, out best);
        Debug.Log("Leaderboard " + leaderboardId + ": best score " + best);
    }
}
