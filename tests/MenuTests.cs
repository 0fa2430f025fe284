using UnityEngine;
using Xunit;

public class MenuTests
{
    [Theory]
    [InlineData("Easy", "Arrows: 5", "Timer: 35")]
    [InlineData("Medium", "Arrows: 3", "Timer: 22")]
    [InlineData("Hard", "Arrows: 1", "Timer: 10")]
    public void DifficultyOpensTheStageWithItsArrows(string difficulty, string arrows, string timer)
    {
        Host.Start();
        string shown = Host.Run("click Play", "click " + difficulty, "show");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Contains("Stage: 1", shown);
        Assert.Contains(arrows, shown);
        Assert.Contains(timer, shown);
    }
}
