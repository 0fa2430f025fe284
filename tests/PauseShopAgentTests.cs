/*
 * Checks pause and resume, leaving a stage for the menu, the stage sound buttons, the in-stage
 * shop and the agents spawned with Space. Each test starts on the menu and reaches a stage through
 * Host.Stage or by clicking Play and a difficulty. It then asserts on GameController, PlayerPrefs,
 * Time.timeScale and the objects it can find.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseShopAgentTests
{
    [Fact]
    public void PauseFreezesTheStageAndResumeUndoesIt()
    {
        Host.Start();
        Host.Stage("Easy");
        // The press at (172, 288) and the draw to y 256 aim for yellow, as in Host.Shoot. Unlike
        // Host.Shoot, the board is not moved and only 0.1 s passes, so the arrow is still in
        // flight when Pause is clicked.
        Host.Run("press 172 288", "drag 69 256", "wait 0.2", "release", "wait 0.1");
        Transform arrow = GameObject.Find("Arrow(Clone)").transform;
        float timer = GameController.gameController.timer, x = arrow.position.x;
        // While paused, Sound and a second Pause click must do nothing, and three seconds of
        // waiting must move neither the timer nor the arrow.
        string shown = Host.Run("click Pause", "wait 3", "click Sound", "click Pause", "show");
        Assert.Equal(0, Time.timeScale);
        // A precision of 1 compares to one decimal place.
        Assert.Equal(timer, GameController.gameController.timer, 1);
        Assert.Equal(x, arrow.position.x, 1);
        Assert.Null(GameObject.Find("Bow"));
        Assert.Contains("button Sound is disabled", shown);
        Assert.Contains("button Pause disabled", shown);

        shown = Host.Run("click Resume", "wait 1", "show");
        Assert.Equal(1, Time.timeScale);
        // 45 is a yellow hit, scored by the arrow landing after Resume.
        Assert.Contains("Score: 45", shown);
        Assert.Contains("button Pause\n", shown);
        Assert.NotNull(GameObject.Find("Bow"));
        // The countdown runs on: a second less, and 3 s back for the yellow hit.
        Assert.InRange(GameController.gameController.timer, timer + 1.5f, timer + 2.5f);
    }

    [Fact]
    public void BackFromPauseOrGameOverReturnsToTheMenuWithTimeRunning()
    {
        Host.Start();
        Host.Stage("Easy");
        // BackPause must set timeScale back to 1 as well as load the menu.
        Host.Run("click Pause", "click BackPause", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);

        Host.Stage("Hard");
        // Hard has one arrow, so one miss brings the offer. Cancel ends the stage, and Back from
        // game over returns to the menu.
        Host.Shoot(300);
        Host.Run("click Cancel", "click Back", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void StageSoundButtonsToggleTheVolumes()
    {
        Host.Start();
        Host.Run("click Play");
        // Sound is set after the menu loads but before the stage, so the stage reads 1 as sound
        // off and starts its bow and clapping sources at volume 0.
        PlayerPrefs.SetInt("Sound", 1);
        Host.Run("click Easy");
        AudioSource bow = Host.Find<AudioSource>("Bow"), clapping = Host.Find<AudioSource>("ClappingSound");
        Assert.Equal(0, bow.volume);
        Assert.Equal(0, clapping.volume);
        // BowSound turns both stage sources back to 1 and saves Sound as 0.
        Host.Run("click BowSound");
        Assert.Equal(1, bow.volume);
        Assert.Equal(1, clapping.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));

        Assert.Contains("button Sound [SoundOff]", Host.Run("click Sound", "show"));
        Assert.All(Host.Find<AudioManager>("AudioManager").GetComponents<AudioSource>(), source => Assert.Equal(0, source.volume));
        Assert.Equal(0, PlayerPrefs.GetInt("volume"));
        Assert.Contains("button Sound [SoundOn]", Host.Run("click Sound", "show"));
    }

    [Fact]
    public void ShopItemOpensItsPopupAndBuyTakesThePrice()
    {
        Host.Start();
        Host.Stage("Easy");
        // A new start shows 1000 points, and buying the ten-arrow pack takes 10 of them.
        Assert.Contains("Points: 1000", Host.Run("click Shop", "show"));
        string shown = Host.Run("click TenArrowPack", "show");
        Assert.Contains("text ItemTitle: 10Arrow Pack", shown);
        Assert.Contains("button Buy\n", shown);
        Assert.Equal(Vector3.zero, GameObject.Find("BuyPopup").transform.localPosition);

        shown = Host.Run("click Buy", "show");
        Assert.Contains("Points: 990", shown);
        Assert.Equal(990, Game.totalScore);
        // After a purchase the popup is moved 430 units down. After CancelBuy, in contrast, no
        // active BuyPopup is left to find.
        Assert.Equal(-430, GameObject.Find("BuyPopup").transform.localPosition.y);

        shown = Host.Run("click Multiplier_2x", "click Buy", "show");
        Assert.Contains("text ItemTitle: Multiplier 2x Pack", shown);
        // With 990 points the 2x pack cannot be bought: the message shows, Buy is disabled and the
        // total stays at 990.
        Assert.Contains("You have insufficent fund", shown);
        Assert.Contains("button Buy is disabled", shown);
        Assert.Equal(990, Game.totalScore);
        Host.Run("click CancelBuy");
        Assert.Null(GameObject.Find("BuyPopup"));
    }

    [Fact]
    public void SpaceSpawnsPooledAgentsThatFlyOffAndReturn()
    {
        Host.Start();
        Host.Stage("Easy");
        Transform spawnPoint = GameObject.Find("SpawnPoint").transform;
        // Space spawns one agent, which must match the spawn point's z rotation.
        Host.Run("wait 0.5", "key Space");
        AgentController agent = Object.FindObjectsOfType<AgentController>().Single();
        Assert.Equal(spawnPoint.eulerAngles.z, agent.transform.eulerAngles.z, 2);
        Vector3 up = agent.transform.up;
        Host.Run("wait 0.5");
        // After 0.5 s the agent must be within 1 unit of twice its up vector, that is, 2 units
        // from the origin along its facing.
        Assert.Equal(0, Vector3.Distance(agent.transform.position, up * 2), 1);

        Host.Run("key Space", "key Space", "key Space");
        Assert.Equal(3, Object.FindObjectsOfType<AgentController>().Length);
        Host.Run("wait 3");
        // Three seconds later no agent is found. The next Space giving back the same instance
        // shows that agents are reused, not created anew.
        Assert.Empty(Object.FindObjectsOfType<AgentController>());
        Host.Run("key Space");
        Assert.Same(agent, Object.FindObjectsOfType<AgentController>().Single());
    }
}
