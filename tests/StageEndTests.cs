/*
 * Plays stages to their end through Host.Shoot and checks the clear and game-over panels, the
 * scores and the high score saved in PlayerPrefs. It also covers the ad and the video offers, the
 * timeout offer, moving to the next stage and leaving a stage. Hard is used where one arrow is
 * enough to end a stage quickly. Host.Shoot(300) misses, and a default Host.Shoot hits yellow.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StageEndTests
{
    [Fact]
    public void StageClearShowsTheScoresSavesTheHighScoreAndClaps()
    {
        Host.Start();
        Host.Stage("Hard");
        // Two yellow hits on Hard's first stage score 45 + 45 = 90, and a bonus of 15 makes 105.
        Host.Shoot();
        string shown = Host.Shoot() + Host.Run("show");
        Assert.Contains("text Bonus: Bonus: 15", shown);
        Assert.Contains("text ClearScore: Score: 90", shown);
        Assert.Contains("TotalScore: 105", shown);
        Assert.Contains("HighScore: 105", shown);
        Assert.Contains("New high score!", shown);
        // The total is saved under "high" and later shows as the best score on the leaderboard.
        Assert.Equal(105, PlayerPrefs.GetInt("high"));
        Assert.True(GameController.gameController.clappingSound.isPlaying);
        Assert.Contains("best score 105", Host.Run("click Menu", "click Leaderboard"));
    }

    [Fact]
    public void GameOverShowsScoresAndTheAdOnTheFirstOfFive()
    {
        Host.Start();
        // A saved high of 70 must show unchanged after a stage that scores 0.
        PlayerPrefs.SetInt("high", 70);
        Host.Stage("Hard");
        Host.Shoot(300);
        // The first miss brings the arrow offer, and Watch grants arrows, so a second miss is
        // needed to reach game over.
        Host.Run("click Watch");
        string shown = Host.Shoot(300) + Host.Run("show");
        Assert.Contains("text OverScore: Score: 0", shown);
        Assert.Contains("text OverHighScore: HighScore: 70", shown);
        // Nothing in the next 4.7 s, then the ad within 0.2 s more: the ad comes after a delay,
        // not at once.
        Assert.DoesNotContain("defaultZone", Host.Run("wait 4.7"));
        Assert.Contains("Ad shown: defaultZone", Host.Run("wait 0.2"));

        // Only the first of five game overs is expected to show the ad, so the second, after
        // Restart and a tap, must stay quiet for 6 s.
        Host.Run("click Restart", "tap");
        Host.Shoot(300);
        Assert.Contains("text OverScore", Host.Run("show"));
        Assert.DoesNotContain("defaultZone", Host.Run("wait 6"));
    }

    [Theory]
    [InlineData("Easy", 5, "Arrows: 2")]
    [InlineData("Hard", 1, "Arrows: 1")]
    public void VideoOfferGivesArrowsOnceAStage(string difficulty, int arrows, string given)
    {
        Host.Start();
        Host.Stage(difficulty);
        // All of Easy's five arrows, or Hard's one, are missed to reach the offer.
        for (int i = 0; i < arrows; i++)
            Host.Shoot(300);
        string shown = Host.Run("show");
        Assert.Contains("Watch video to get two arrow free to complete level.", shown);
        Assert.Contains("button Pause disabled", shown);
        Assert.Null(GameObject.Find("Bow"));
        float timer = GameController.gameController.timer;

        // The arrows shown afterwards depend on the difficulty: 2 on Easy, 1 on Hard.
        shown = Host.Run("click Watch", "wait 1", "show");
        Assert.Contains("rewardedVideoZone", shown);
        Assert.Contains(given, shown);
        Assert.Contains("button Pause\n", shown);
        Assert.NotNull(GameObject.Find("Bow"));
        // A lower timer shows the countdown runs again once the offer closes.
        Assert.True(GameController.gameController.timer < timer);

        // Easy must miss both granted arrows and Hard its one. No second offer may come: the next
        // panel is game over.
        Host.Shoot(300);
        if (difficulty == "Easy")
            Host.Shoot(300);
        Assert.Contains("text OverScore", Host.Run("show"));
    }

    [Fact]
    public void CancellingTheOfferEndsTheStage()
    {
        Host.Start();
        Host.Stage("Hard");
        Host.Shoot(300);
        // Cancelling the arrow offer goes straight to game over, with the Watch button gone.
        string shown = Host.Run("click Cancel", "show");
        Assert.Contains("text OverScore: Score: 0", shown);
        Assert.DoesNotContain("button Watch", shown);
    }

    [Fact]
    public void TimeoutOffersExtraTimeOnceThenEndsTheStage()
    {
        Host.Start();
        Host.Stage("Hard");
        // 11.5 s runs past Hard's 10 s timer, and "count 5" must appear exactly once in the
        // output.
        string shown = Host.Run("wait 11.5", "show");
        Assert.Contains("Watch video to get extra time to complete level.", shown);
        Assert.Single(Regex.Matches(shown, "count 5"));

        // Extra time sets the timer to 5 and keeps the one arrow. Seven seconds later the stage
        // must be over, with no second offer.
        shown = Host.Run("click Watch", "wait 1", "show");
        Assert.Contains("Timer: 5", shown);
        Assert.Contains("Arrows: 1", shown);
        Assert.Contains("text OverScore", Host.Run("wait 7", "show"));
    }

    [Fact]
    public void NextLevelRaisesAndSavesTheStage()
    {
        Host.Start();
        Host.Stage("Hard");
        Host.Shoot();
        Host.Shoot();
        // Two yellow hits clear stage 1. Next shows stage 2 with an 80-point target and saves 2
        // under the hard-mode key.
        string shown = Host.Run("click Next", "show");
        Assert.Contains("Stage: 2", shown);
        Assert.Contains("Target: 80", shown);
        Assert.Contains("Tap to start!!!", shown);
        Assert.Equal(2, PlayerPrefs.GetInt(Game.hardModePlayerPrefsKey));
    }

    /// <summary>
    /// Each row starts from a saved stage. Easy 4 becomes 5 and gets 5 + 2 = 7 arrows. Medium 9
    /// becomes 10 and gets 3 + 2 = 5. Hard 5 becomes 6 and keeps 1. Easy 2 becomes 3 and keeps its
    /// base of 5.
    /// </summary>
    [Theory]
    [InlineData("Easy", "EasyModeProgress", 4, "arrowCountEasy", 7)]
    [InlineData("Medium", "MediumModeProgress", 9, "arrowCountMedium", 5)]
    [InlineData("Hard", "HardModeProgress", 5, "arrowCountHard", 1)]
    [InlineData("Easy", "EasyModeProgress", 2, "arrowCountEasy", 5)]
    public void EveryFifthStageAddsTwoArrows(string difficulty, string stageKey, int stage, string arrowKey, int arrows)
    {
        Host.Start();
        PlayerPrefs.SetInt(stageKey, stage);
        Host.Run("click Play", "click " + difficulty);
        // NextLevel is called directly, with no shots to clear the stage.
        GameController.gameController.NextLevel();
        Assert.Contains("Arrows: " + arrows, Host.Run("wait 0.1", "show"));
        Assert.Equal(stage + 1, PlayerPrefs.GetInt(stageKey));
        // The arrow count is saved only once the new stage is 5 or more. Below that, the key stays
        // unset and reads 0.
        Assert.Equal(stage + 1 >= 5 ? arrows : 0, PlayerPrefs.GetInt(arrowKey));
    }

    [Fact]
    public void RestartReloadsTheStageAndMenuOrEscapeLeaveIt()
    {
        Host.Start();
        Host.Stage("Hard");
        Host.Shoot(300);
        Host.Run("click Cancel");
        string shown = Host.Run("click Restart", "show");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Contains("Tap to start!!!", shown);
        Assert.Contains("Arrows: 1", shown);
        Assert.DoesNotContain("OverScore", shown);
        // Escape in a stage goes back to the menu without quitting, unlike Escape on the menu.
        Host.Run("key Escape", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.False(Engine.Quitting);

        Host.Stage("Hard");
        Host.Shoot(300);
        Host.Run("click Cancel", "click Menu", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void ShareSharesTheSavedHighScore()
    {
        Host.Start();
        PlayerPrefs.SetInt("high", 250);
        Host.Stage("Hard");
        Host.Shoot(300);
        // Share posts the saved high score of 250, not this stage's 0.
        Assert.Contains("Facebook share: High score - I scored 250 points!", Host.Run("click Cancel", "click Share"));
    }
}
