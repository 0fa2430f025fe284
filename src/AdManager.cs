using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows ads by zone. It survives scene loads. A finished "rewardedVideoZone" video gives what the
/// offer promised: two arrows (one on Hard) for flag 1, or the arrows' shot time for flag 2.
/// </summary>
public class AdManager : MonoBehaviour
{
    public static AdManager instance;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowAd(string zone)
    {
        ShowOptions options = new ShowOptions();
        if (zone == "rewardedVideoZone")
        {
            options.resultCallback = HandleRewardedVideo;
        }
        Advertisement.Show(zone, options);
    }

    void HandleRewardedVideo(ShowResult result)
    {
        if (result != ShowResult.Finished)
        {
            return;
        }
        Game.currentWatchingState = GameEnum.VideoWatchState.Watched;
        PlayerPrefs.SetInt("videoWatch", 1);
        GameController.gameController.isVideoWatch = false;
        if (LevelManager.instance.flag == 1)
        {
            if (GameEnum.currentGameType == GameEnum.GameType.Hard)
                LevelManager.instance.ArrowIncreaseHardLevel();
            else
                LevelManager.instance.ArrowIncrease();
        }
        else if (LevelManager.instance.flag == 2)
        {
            GameController.gameController.timer += LevelManager.arrows * Game.shootTimePerArrow;
        }
        SoundOnPauseHandler._instance.OnResumeButtonClicked();
    }
}
