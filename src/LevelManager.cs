/*
 * Runs the scoring and arrow bookkeeping of one stage and decides between stage clear and game
 * over. LevelManagerDetails must run first: it takes the UI texts and bubble prefab, moves to the
 * next stage when needed, and sets the arrow count and target score. After that, ArrowUsed and
 * UpdateScore change the arrows and score for each shot. The end of a stage is delayed with
 * Invoke: _OnLevelClear shows results and the high score, while the game-over methods either offer
 * a video or end the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {
	private int score;

	public int Score {
		get {
			return score;
		}
	}

	private int targetScore;
    /// <summary>
    /// Set in Awake, so it refers to the last LevelManager that woke up.
    /// </summary>
    public static LevelManager instance;
    private Text scoreCount;
    private Text arrowsCount;
    private Text highScoreGameOverText;
    private Text highScoreStageClearText;
    private Text scoreStageClearText;
    private Text totalScoreStageClearText;
    private Text scoreGameOverText;
    private Text bonusStageClearText;
    private Text stageText;
    private Text targetScoreText;
    private GameObject effectHighScore;
    private GameObject bubblePrefab;
    /// <summary>
    /// Static arrow count for the current stage; LevelManagerDetails reloads it from
    /// Game.arrowCount.
    /// </summary>
    public static int arrows=0;
    private AudioSource clappingSound;
    private bool arrowCountLoop;
    /// <summary>
    /// Set true only when a stage clear is scheduled; each end-of-stage handler acts only while it
    /// is true and clears it, so that handler runs at most once.
    /// </summary>
    public static bool isGameOver;
    /// <summary>
    /// Cleared when an arrow is spent and set by UpdateScore, so it records whether the latest
    /// arrow scored.
    /// </summary>
    private bool isArrowHitTarget;
    public int isVideoAlreadyWatch=1;

    public void Awake()
    {
        instance = this;
    }

    public void LevelManagerDetails(Text arrowCount, Text scoreCount, Text highScoreStageClearText, Text highScoreGameOverText, Text stageText, Text targetScoreText, GameObject bubblePrefab,GameObject effectHighScore, Text bonusStageClearText, Text scoreStageClearText, Text scoreGameOverText,Text totalScoreStageClearText ) {
        // Only a NextLevel state moves to the next stage and saves progress; any other state
        // reloads the current stage as it is.
        if (Game.currentState == GameEnum.GameState.NextLevel){
			Game.currentStage ++;      
            GameController.gameController.SaveProgress();
			if (GameEnum.currentGameType==GameEnum.GameType.Easy){
				// Every fifth stage (5, 10, 15...) adds two arrows to the saved count for the
				// current difficulty. Other stages above 5 re-save the count unchanged.
				if(Game.currentStage>1 && Game.currentStage %5 == 0){
                    PlayerPrefs.DeleteKey("arrowCountEasy");
                    Game.arrowCount+=2;
                    PlayerPrefs.SetInt("arrowCountEasy", Game.arrowCount);
                    Debug.Log("value  5 stage"+Game.arrowCount);
				}else if(Game.currentStage>5 && Game.currentStage %5 != 0){
                    PlayerPrefs.DeleteKey("arrowCountEasy");
					arrows = Game.arrowCount;
                    PlayerPrefs.SetInt("arrowCountEasy", Game.arrowCount);
				    Debug.Log("value above 5 stage"+arrows);
				}
			}
			if (GameEnum.currentGameType==GameEnum.GameType.Hard){
                if (Game.currentStage > 1 && Game.currentStage % 5 == 0) {
                    PlayerPrefs.DeleteKey("arrowCountHard");
					Game.arrowCount+=2;
				    PlayerPrefs.SetInt("arrowCountHard",Game.arrowCount);
				    Debug.Log("value  5 stage"+Game.arrowCount);
				}else if(Game.currentStage>5 && Game.currentStage %5 != 0){
                    PlayerPrefs.DeleteKey("arrowCountHard");
					arrows = Game.arrowCount;
				    PlayerPrefs.SetInt("arrowCountHard",Game.arrowCount);
				    Debug.Log("value above 5 stage"+arrows);
				}
			}
			if (GameEnum.currentGameType==GameEnum.GameType.Medium){
                if (Game.currentStage > 1 && Game.currentStage % 5 == 0) {
                    PlayerPrefs.DeleteKey("arrowCountMedium");
					Game.arrowCount+=2;
				    PlayerPrefs.SetInt("arrowCountMedium",Game.arrowCount);
				    Debug.Log("value  5 stage"+Game.arrowCount);
                }else if(Game.currentStage>5 && Game.currentStage %5 != 0){
                    PlayerPrefs.DeleteKey("arrowCountMedium");
					arrows = Game.arrowCount;
				    PlayerPrefs.SetInt("arrowCountMedium",Game.arrowCount);
				    Debug.Log("value above 5 stage"+arrows);
				}
			}
		}
		arrows = Game.arrowCount;
		// Each arrow is worth 60 target points and each stage 10, so 10 arrows on stage 3 give a
		// target of 630.
		targetScore = (arrows * 30 * 2) + (Game.currentStage * 10);
        this.effectHighScore = effectHighScore;
        this.targetScoreText = targetScoreText;
        this.stageText = stageText;
        this.arrowsCount = arrowCount;
        this.scoreCount = scoreCount;
        this.highScoreGameOverText = highScoreGameOverText;
        this.highScoreStageClearText = highScoreStageClearText;
        this.scoreStageClearText = scoreStageClearText;
        this.totalScoreStageClearText = totalScoreStageClearText;
        this.scoreGameOverText = scoreGameOverText;
        this.bonusStageClearText = bonusStageClearText;
        // The state changes to Playing only after the stage and arrow setup are done.
        Game.currentState = GameEnum.GameState.Playing;
        this.targetScoreText.text = "Target: " + this.targetScore.ToString();
        this.stageText.text = "Stage: " + Game.currentStage.ToString();
        this.bubblePrefab = bubblePrefab;
        this.arrowsCount.text  = "Arrows: " + arrows.ToString();
    }
  
    public void ArrowUsed() {
        // When no arrows are left, nothing is decremented and a game-over check is scheduled for
        // 0.3 seconds later.
        if(arrows>0){
        Game.currentState = GameEnum.GameState.Playing;
        arrows--;
        arrowsCount.text = "Arrows: " + arrows.ToString();
        isArrowHitTarget = false;
        }else {
            Invoke("_OnGameOver", 0.3f);
        }
    }

    public void UpdateScore(GameEnum.Colors hitColor, Vector3 position){
        isArrowHitTarget = true;
		int bonus = 0;
		int scoreAdd = 0;
        // The bonus is always three times the base score. A yellow hit also gives back an arrow
        // and adds half of one arrow's shoot time to the timer.
        if (hitColor == GameEnum.Colors.Yellow) {
            scoreAdd = 45;
            bonus = 135;
            arrows++;
			GameController.gameController.timer +=  (Game.shootTimePerArrow/2);
		}
		else if (hitColor == GameEnum.Colors.Red) {
			scoreAdd = 30;
            bonus = 90;
		} else if (hitColor == GameEnum.Colors.Blue) {
			scoreAdd = 15;
            bonus = 45;
		} else if (hitColor == GameEnum.Colors.Black) {
			scoreAdd = 5;
            bonus = 15;
		}
        score += scoreAdd;
		// Only the base points go into Game.totalScore; any hat-trick bonus is added to the stage
		// score alone.
		Game.totalScore+=scoreAdd;
        FlowBalloon(scoreAdd,position);
		if ((int)BonusManager.instance.HatTrick(hitColor)>0) {
            FlowBonusBalloon(bonus, position);
			score+= bonus;
		}        
        arrowsCount.text = "Arrows: " + arrows.ToString();
        scoreCount.text = "Score: " + score.ToString();      
        // Reaching the target takes priority over running out of arrows. For example, if the last
        // arrow lifts the score from 600 to 645 against a target of 630, the stage is cleared.
        if (score >= targetScore) {
            Invoke("_OnLevelClear", 0.3f);
            isGameOver = true;
        }else if(arrows == 0){
            flag = 1;
            Invoke("_OnGameOver", 0.3f);
        }
    }

    void FlowBonusBalloon(int addValue,Vector3 position){
        GameObject scoreBubbleGo = (GameObject)Instantiate(bubblePrefab);
        // Sets z to -1 and shifts two units left so the bonus bubble does not cover the one placed
        // one unit left by FlowBalloon.
        position.z = -1;
        position.x = position.x - 2;
        scoreBubbleGo.transform.position = position;
        TextMesh text = scoreBubbleGo.GetComponent<TextMesh>();
        // Snow and Desert themes switch the bubble text to black.
        if (Game.currentTheme == GameEnum.Theme.Snow || Game.currentTheme == GameEnum.Theme.Desert) {
            text.color = Color.black;
        }
        text.text = "Bonus " + addValue + "+";
        scoreBubbleGo.GetComponent<ScoreBubble>().LeaveBalloon(1.0f);
    }

    void FlowBalloon(int addValue, Vector3 position) {
        GameObject scoreBubbleGo = (GameObject)Instantiate(bubblePrefab);
        position.z = -1;
        position.x = position.x - 1;
        scoreBubbleGo.transform.position = position;
        TextMesh text = scoreBubbleGo.GetComponent<TextMesh>();
        if (Game.currentTheme == GameEnum.Theme.Snow || Game.currentTheme == GameEnum.Theme.Desert) {
            text.color = Color.black;
        }
        text.text = addValue + "+";
        scoreBubbleGo.GetComponent<ScoreBubble>().LeaveBalloon(0);
    }
    public void OnGameOverWithTime()
    {
        Debug.Log("count 5");
        Invoke("_OnGameOver", 1f);
    }
    public void OnGameOverWithArrow()
    {
        Debug.Log("count 6");
        Invoke("_OnGameOverWithArrow", 1f);
    }
    internal void _OnGameOver() {
        Debug.Log("count 1");
        // If the key was never stored, the default of 1 skips the video offer and ends the game.
        if (Game.currentWatchingState == GameEnum.VideoWatchState.NotWatched && PlayerPrefs.GetInt("videoWatch", 1) == 0)
        {
            GameController.gameController.ShowWatchVideoOption();
        }
        else {
            CallGameOverIfDontHitTarget();
        }
    }
   internal  void _OnGameOverWithArrow()
    {
        // Records flag before checking anything, so it is set even when the game does not end.
        flag = 1;
        if (arrows == 0)
        {
            Debug.Log("count 2");
            if (!isArrowHitTarget)
            {
                // GetInt without a default returns 0 for a missing key, so this path offers the
                // video when _OnGameOver would not.
                if (Game.currentWatchingState == GameEnum.VideoWatchState.NotWatched && PlayerPrefs.GetInt("videoWatch") == 0)
                {
                    GameController.gameController.ShowWatchVideoOption();
                } else {
                    CallGameOverIfDontHitTarget(); 
                }
            }
        }
    }
    public void CallGameOverIfDontHitTarget() {
        if (isGameOver)
        {
            isGameOver = false;
            Debug.Log("count 3");
            Game.currentState = GameEnum.GameState.GameOver;
            GameController.gameController.OnGameOver();
            // Shows the stored high score; only _OnLevelClear updates it.
            int highScore = PlayerPrefs.GetInt("high", 0);
            scoreGameOverText.text = "Score: " + score.ToString();
            highScoreGameOverText.text = "HighScore: " + highScore.ToString();
            // An ad is scheduled five seconds later when the counter is 0, 5, 10 and so on, and
            // the counter grows on every game over.
            if (Game.gameOverAdsCounter % 5 == 0)
            {
                Invoke("ShowAds", 5.0f);
            }
            Game.gameOverAdsCounter++;
        }
    }

    private void _OnLevelClear() {
        if (isGameOver)
        {
            isGameOver = false;
            Game.currentState = GameEnum.GameState.GameOver;
            GameController.gameController.OnLevelClear();
            int highScore = PlayerPrefs.GetInt("high", 0);
            // Each unused arrow adds 15 points, so a score of 640 with 3 arrows left gives a total
            // of 685.
            int totalScore = score + (arrows * 15);
            bonusStageClearText.text = "Bonus: " + arrows * 15;
            // The high score is compared with the total including the arrow bonus. A new record is
            // shown, submitted to the leaderboard and stored under "high".
            if (highScore < totalScore)
            {
                highScore = totalScore;
                effectHighScore.SetActive(true);
                GameServiceManager.instance.SubmitScoreByLeaderBoardID(Game.leaderboardID, highScore);
                PlayerPrefs.SetInt("high", highScore);
            }
            highScoreStageClearText.text = "HighScore: " + highScore.ToString();
            scoreStageClearText.text = "Score: " + score.ToString();
            totalScoreStageClearText.text = "TotalScore: " + totalScore.ToString();
        }
    }
     void ShowAds() {
        AdManager.instance.ShowAd("defaultZone");
    }
	public void ArrowIncrease(){
		Game.currentState = GameEnum.GameState.Playing;
		// Replaces the arrow count with 2 instead of adding to it, and returns the state to
		// Playing.
		arrows = 2;
		arrowsCount.text = "Arrows: " + arrows.ToString();
	}
    public void ArrowIncreaseHardLevel() {
        Game.currentState = GameEnum.GameState.Playing;
        // Same as ArrowIncrease, but sets the arrow count to 1.
        arrows = 1;
        arrowsCount.text = "Arrows: " + arrows.ToString();
    }
    internal int flag;
}
