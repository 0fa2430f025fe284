/*
 * Runs one stage's UI and timer. Start hands the UI references to LevelManager and sets a
 * countdown from the arrow count and difficulty. The first tap starts the countdown, and running
 * out of time flags a timed game over with LevelManager. The class also shows the game-over,
 * stage-clear and watch-video panels, saves stage progress per difficulty, and handles the menu,
 * restart, next-level, share and ad buttons. While isVideoWatch is true, the countdown is frozen.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy.
    /// </summary>
    public static GameController gameController;
    public GameObject stageClearPanel;
    public GameObject gameOverPanel;
    public GameObject gameUIPanel;
    public GameObject watchVideoPanel;
    public Text scoreText;
    public Text arrowText;
    public Text highScoreGameOverText;
    public Text highScoreStageClearText;
    public Text bonusStageClearText;
    public Text scoreGameOverText;
    public Text scoreStageClearText;
    public Text stageText;
    public Text targetScoreText;
    public Text titleText;
    public GameObject effectHighScore;
    public Text totalScoreStageClearText;
    public GameObject bubblePrefab;
    public GameObject arrow;
    public GameObject board;
    public GameObject brokenArrow;
    public AudioSource clappingSound;
    public Text timerText;
    public Text taptoStart;
    public bool startTimer;
    public float timer;
    bool isPlayed;
    public bool isVideoWatch;
    public bool isCountArrow;
    public Text messageText;

    protected void Awake()
    {
        startTimer = false;
        gameController = this;
        taptoStart.text = "Tap to start!!!";
        Game.currentWatchingState = GameEnum.VideoWatchState.NotWatched;
    }

    protected void OnDestroy()
    {
        // Also clears LevelManager.instance, so neither static reference is left pointing at this
        // scene's objects.
        if (gameController != null)
        {
            gameController = null;
            LevelManager.instance = null;
        }
    }

    protected void OnDisable()
    {
    }

    protected void OnEnable()
    {
    }

    protected void Start()
    {
        LevelManager.instance.LevelManagerDetails(arrowText, scoreText, highScoreStageClearText, highScoreGameOverText, stageText, targetScoreText, bubblePrefab, effectHighScore, bonusStageClearText, scoreStageClearText, scoreGameOverText, totalScoreStageClearText);

        // For example, with arrowCount 5 and 7 seconds per arrow, Easy gets 35 s, Medium 36 s and
        // Hard 38 s.
        if (GameEnum.currentGameType == GameEnum.GameType.Easy)
            timer = Game.arrowCount * Game.shootTimePerArrow;
        else if (GameEnum.currentGameType == GameEnum.GameType.Medium)
            timer = Game.arrowCount * Game.shootTimePerArrow + 1;
        else if (GameEnum.currentGameType == GameEnum.GameType.Hard)
            timer = Game.arrowCount * Game.shootTimePerArrow + 3;
        // The cast truncates, so 35.9 seconds shows as 35.
        timerText.text = "Timer: " + (int)timer;
    }

    void Update()
    {
        // Only a single-finger touch that has just begun starts the timer. After that, taps have
        // no effect here.
        if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began && !startTimer)
        {
            startTimer = true;
            taptoStart.text = string.Empty;
        }

        if (!isVideoWatch)
        {
            // Counts down while timer is at least zero and turns the text red below 5 seconds.
            // Once timer goes negative, the next frame falls to the time-out branch.
            if (startTimer && timer >= 0 && Game.currentState == GameEnum.GameState.Playing)
            {
                if (timer < 5)
                {
                    timerText.color = Color.red;
                }
                else
                {
                    timerText.color = Color.white;
                }

                timer -= Time.deltaTime;
                timerText.text = "Timer: " + (int)timer;
            }
            else if (timer <= 0 && Game.currentState == GameEnum.GameState.Playing)
            {
                // Flag 2 marks a time-out, which ShowWatchVideoOption turns into the extra-time
                // message. Setting GameOver means this branch runs only once.
                LevelManager.instance.flag = 2;
                LevelManager.isGameOver = true;
                Game.currentState = GameEnum.GameState.GameOver;
                LevelManager.instance.OnGameOverWithTime();
            }
        }

        if (Input.GetKey(KeyCode.Escape))
        {
            // Escape loads scene index 1 directly, without any confirmation.
            Application.LoadLevel(1);
        }
    }

    public void OnGameOver()
    {
        if (Game.showPath)
            InputScript.instance.HideDots();

        gameUIPanel.SetActive(false);
        gameOverPanel.SetActive(true);
        arrow.SetActive(false);
        board.SetActive(true);
    }

    public void OnLevelClear()
    {
        // isPlayed makes the applause play at most once per scene, even if OnLevelClear is called
        // repeatedly.
        if (!clappingSound.isPlaying && !isPlayed)
        {
            isPlayed = true;
            clappingSound.Play();
        }
        if (Game.showPath)
            InputScript.instance.HideDots();
        gameUIPanel.SetActive(false);
        stageClearPanel.SetActive(true);
        arrow.SetActive(false);
        board.SetActive(true);
        effectHighScore.SetActive(true);
        brokenArrow.SetActive(true);
    }

    public void SaveProgress()
    {
        // Stores the current stage number under the active difficulty's key.
        if (GameEnum.currentGameType == GameEnum.GameType.Easy)
            PlayerPrefs.SetInt(Game.easyModePlayerPrefKey, Game.currentStage);
        else if (GameEnum.currentGameType == GameEnum.GameType.Medium)
            PlayerPrefs.SetInt(Game.mediumModePlayerPrefsKey, Game.currentStage);
        else if (GameEnum.currentGameType == GameEnum.GameType.Hard)
            PlayerPrefs.SetInt(Game.hardModePlayerPrefsKey, Game.currentStage);
    }

    public void MainMenuButtonClick()
    {
        AudioManager._Instance.PlayEffects("ArrowHit");
        effectHighScore.SetActive(false);
        MainController.SwitchScene("MainMenu");
    }

    public void RestartGame()
    {
        // Resets timeScale to 1 before reloading the current scene.
        Time.timeScale = 1f;
        AudioManager._Instance.PlayEffects("ArrowHit");
        effectHighScore.SetActive(false);
        Application.LoadLevel(Application.loadedLevel);
    }

    public void NextLevel()
    {
        AudioManager._Instance.PlayEffects("ArrowHit");
        effectHighScore.SetActive(false);
        // The state is set to NextLevel and the videoWatch preference is cleared before the same
        // scene reloads.
        Game.currentState = GameEnum.GameState.NextLevel;
        PlayerPrefs.SetInt("videoWatch", 0);
        Application.LoadLevel(Application.loadedLevel);
    }

    private void BrokenArrow()
    {
        brokenArrow.SetActive(true);
    }

    public void OnFacebookScoreShare()
    {
        AudioManager._Instance.PlayEffects("ArrowHit");
        int highScore = PlayerPrefs.GetInt("high", 0);
        FacebookHandlerScript._Instance.ShareYourScore(highScore);
    }

    public void WatchVideo()
    {
        watchVideoPanel.SetActive(false);
        Game.currentWatchingState = GameEnum.VideoWatchState.Watching;
        AdManager.instance.ShowAd("rewardedVideoZone");
        Game.currentWatchingState = GameEnum.VideoWatchState.Watching;
    }

    public void CancelVideoPanel()
    {
        isVideoWatch = false;
        watchVideoPanel.SetActive(false);
        // Game over follows only when no video is being watched or has been watched; otherwise
        // cancelling just hides the panel.
        if (Game.currentWatchingState == GameEnum.VideoWatchState.NotWatched)
        {
            LevelManager.instance.CallGameOverIfDontHitTarget();
        }
    }

    public void ShowWatchVideoOption()
    {
        // Freezes the countdown in Update until CancelVideoPanel clears the flag. Flag 1 selects
        // the extra-arrows message and flag 2 the extra-time one.
        isVideoWatch = true;
        watchVideoPanel.SetActive(true);
        SoundOnPauseHandler._instance.OnDisableButton();

        if (LevelManager.instance.flag == 1)
        {
            messageText.text = "Watch video to get two arrow free to complete level.";
        }
        else if (LevelManager.instance.flag == 2)
        {
            messageText.text = "Watch video to get extra time to complete level.";
        }
    }
}
