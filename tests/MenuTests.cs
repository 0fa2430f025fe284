/*
 * Drives the main menu through Host commands and checks the loaded level, the shown text and
 * buttons, PlayerPrefs and static state after each step. Every test begins with Host.Start, which
 * clears PlayerPrefs unless keepPrefs is set. Values a test writes into PlayerPrefs after Start
 * and before the next Run are the ones the game reads when the stage loads. The daily-bonus tests
 * clear PlayerPrefs first, seed a date, and then start with keepPrefs so that the seeded date
 * survives.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// A saved value of 0 writes no progress key, so Easy must fall back to stage 1. The other rows
    /// write the key after Start, so the stage reads it when it loads.
    /// </summary>
    [Theory]
    [InlineData("Easy", "EasyModeProgress", 0, "Stage: 1", "Arrows: 5", "Timer: 35")]
    [InlineData("Medium", "MediumModeProgress", 3, "Stage: 3", "Arrows: 3", "Timer: 22")]
    [InlineData("Hard", "HardModeProgress", 7, "Stage: 7", "Arrows: 1", "Timer: 10")]
    public void DifficultyOpensTheSavedStageWithItsArrows(string difficulty, string key, int saved, string stage, string arrows, string timer)
    {
        Host.Start();
        if (saved > 0)
            PlayerPrefs.SetInt(key, saved);
        string shown = Host.Run("click Play", "click " + difficulty, "show");
        // Level 2 is the stage and level 1 the menu, as the other tests check.
        Assert.Equal(2, Application.loadedLevel);
        Assert.Contains(stage, shown);
        Assert.Contains(arrows, shown);
        Assert.Contains(timer, shown);
    }

    /// <summary>
    /// Each stored count is compared with the base the difficulty shows. Medium stores 2, below its
    /// base of 3, and shows 3. Hard stores 3, above its base of 1, and shows 3.
    /// </summary>
    [Theory]
    [InlineData("Easy", "arrowCountEasy", 5, "Arrows: 5", true)]
    [InlineData("Medium", "arrowCountMedium", 2, "Arrows: 3", false)]
    [InlineData("Hard", "arrowCountHard", 1, "Arrows: 1", false)]
    [InlineData("Hard", "arrowCountHard", 3, "Arrows: 3", true)]
    public void StoredArrowCountIsUsedOnlyWhenNotBelowTheBase(string difficulty, string key, int stored, string arrows, bool kept)
    {
        Host.Start();
        PlayerPrefs.SetInt(key, stored);
        Assert.Contains(arrows, Host.Run("click Play", "click " + difficulty, "show"));
        // A count below the base is expected to be deleted, so GetInt returns the fallback -1. A
        // kept count reads back unchanged.
        Assert.Equal(kept ? stored : -1, PlayerPrefs.GetInt(key, -1));
    }

    [Fact]
    public void StartSchedulesTheReminderAndShowsTheLoginButton()
    {
        string started = Host.Start();
        string shown = Host.Run("wait 0.1", "show");
        Assert.Equal(1, Application.loadedLevel);
        // 86400 s is one day, used both as the first delay and as the repeat.
        Assert.Contains("Notification 1 scheduled in 86400 s, every 86400 s", started);
        Assert.Contains("button Login", shown);
        Assert.DoesNotContain("button Logout", shown);
        Assert.DoesNotContain("Daily bonus!", shown);
        // A fresh start must write videoWatch as 0 rather than leave it unset, which would read as
        // -1.
        Assert.Equal(0, PlayerPrefs.GetInt("videoWatch", -1));
    }

    [Fact]
    public void ButtonsOpenAndClosePanels()
    {
        Host.Start();
        Assert.Contains("button Easy", Host.Run("click Play", "show"));
        Assert.Contains("button Play", Host.Run("click Back", "show"));
        Assert.Contains("Drag the bow back", Host.Run("click Help", "show"));
        Assert.DoesNotContain("Drag the bow back", Host.Run("click HelpBack", "show"));
        Assert.Contains("button PurchaseBack", Host.Run("click Store", "show"));
        Assert.DoesNotContain("button PurchaseBack", Host.Run("click PurchaseBack", "show"));
        // timeScale is zeroed by hand so the test can see Resume set it back to 1.
        Time.timeScale = 0;
        Assert.Contains("button Resume", Host.Run("click Pause", "show"));
        Assert.DoesNotContain("button Resume", Host.Run("click Resume", "show"));
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData("click Quit")]
    [InlineData("key Escape")]
    public void QuitEndsTheRun(string command)
    {
        Host.Start();
        Host.Run(command);
        // Both the Quit button and Escape on the menu must set Engine.Quitting.
        Assert.True(Engine.Quitting);
    }

    [Theory]
    [InlineData("01/01/2000 ", true)]
    [InlineData(null, false)]
    public void DailyBonusShowsOnAnotherDay(string savedDay, bool shown)
    {
        // With the invariant culture, ToString gives "MM/dd/yyyy HH:mm:ss". Removing the 8
        // characters from index 11 leaves "MM/dd/yyyy " with its trailing space, the same shape as
        // the first row's saved day.
        string today = DateTime.Now.ToString(CultureInfo.InvariantCulture).Remove(11, 8);
        PlayerPrefs.DeleteAll();
        // Null stands for today, so only the old saved day should bring the bonus.
        PlayerPrefs.SetString("previouslogindate", savedDay ?? today);
        Host.Start(keepPrefs: true);
        Assert.Equal(shown, Host.Run("show").Contains("Daily bonus!"));
    }

    [Fact]
    public void DailyBonusStaysHiddenOnTheSameDayInAnotherCulture()
    {
        Host.Start();
        string today = PlayerPrefs.GetString("previouslogindate");
        // Switching to en-US checks that the day comparison does not depend on the current
        // culture. Checking again on the same day must leave the stored day from Start as it was
        // and show no bonus.
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
        MenuController.menuController.CheckOnceADayLoginBonus();
        Assert.Equal(today, PlayerPrefs.GetString("previouslogindate"));
        Assert.DoesNotContain("Daily bonus!", Host.Run("show"));
    }

    [Fact]
    public void SoundButtonSwitchesSpritesVolumesAndSavedValues()
    {
        Host.Start();
        // Play is clicked after the toggle so the mode panel's own ModeSound button can be checked
        // for the off sprite as well.
        string shown = Host.Run("click Sound", "click Play", "show");
        Assert.Contains("button ModeSound [SoundOff]", shown);
        Assert.All(Host.Find<AudioManager>("AudioManager").GetComponents<AudioSource>(), source => Assert.Equal(0, source.volume));
        // Sound off is saved in three keys: volume 0, _VolumeMusic 0 and Sound 1.
        Assert.Equal(0, PlayerPrefs.GetInt("volume"));
        Assert.Equal(0, PlayerPrefs.GetFloat("_VolumeMusic"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));

        // A restart with kept prefs must bring the off state back, both on the menu button and in
        // the AudioManager.
        Host.Start(keepPrefs: true);
        Assert.Contains("button Sound [SoundOff]", Host.Run("show"));
        Assert.Equal(0, AudioManager._Instance._VolumeSound);
        Assert.Contains("button Sound [SoundOn]", Host.Run("click Sound", "show"));
        Assert.Equal(1, PlayerPrefs.GetInt("volume"));
    }

    [Theory]
    [InlineData("Cloud1")]
    [InlineData("Bird2")]
    public void BirdsAndCloudsMoveAndComeBack(string name)
    {
        Host.Start();
        Transform mover = GameObject.Find(name).transform;
        // Samples x 300 times, 0.02 s apart, which is six seconds in all.
        float[] x = Enumerable.Range(0, 300).Select(i =>
        {
            Host.Run("wait 0.02");
            return mover.position.x;
        }).ToArray();
        // Six seconds carry either one past its edge: it must have come back to stay in view.
        Assert.NotEqual(x.Min(), x.Max());
        // The test allows no x left of -410 or right of Screen.width + 10.
        Assert.All(x, position => Assert.InRange(position, -410, Screen.width + 10));
    }

    [Fact]
    public void FacebookLoginAndLogoutSwitchTheButtons()
    {
        Host.Start();
        // Host.Start logs Facebook out, so Login is the button before the click.
        string shown = Host.Run("wait 0.1", "click Login", "show");
        Assert.Contains("button Logout", shown);
        Assert.DoesNotContain("button Login", shown);
        shown = Host.Run("click Logout", "show");
        Assert.Contains("button Login", shown);
        Assert.DoesNotContain("button Logout", shown);
    }

    [Fact]
    public void LeaderboardShowsTheGamesBoard()
    {
        Host.Start();
        // The output names the game's board id. The best score itself is checked after a stage
        // clear in StageEndTests.
        Assert.Contains("Leaderboard " + Game.leaderboardID + ": best score", Host.Run("click Leaderboard"));
    }
}
