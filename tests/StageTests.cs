/*
 * Plays the Easy stage through Host commands and checks the countdown, drawing and shooting the
 * bow, ring scores, the score bubble, the same-colour bonus, the broken arrow and the theme. Most
 * shots go through Host.Shoot, which places the board at a known spot and draws to a y that picks
 * the ring. That lets the asserts name exact scores and timer values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests
{
    [Fact]
    public void StageStartsOnTapAndTheCountdownTurnsRed()
    {
        Host.Start();
        // Before the tap, the timer stays at 35 even after a second has passed.
        string shown = Host.Run("click Play", "click Easy", "wait 1", "show");
        Assert.Contains("Stage: 1", shown);
        Assert.Contains("Target: 310", shown);
        Assert.Contains("Timer: 35", shown);
        Assert.Contains("Tap to start!!!", shown);
        shown = Host.Run("tap", "wait 1", "show");
        Assert.Contains("Timer: 33", shown);
        Assert.DoesNotContain("Tap to start!!!", shown);
        Assert.Contains("Timer: 29", Host.Run("wait 4", "show"));
        Assert.Equal(Color.white, Host.Find<Text>("Timer").color);
        // 25 more seconds leave about 4 of the 35, where the text must have turned red. At 29 it
        // was still white.
        Host.Run("wait 25");
        Assert.Equal(Color.red, Host.Find<Text>("Timer").color);
    }

    [Fact]
    public void DraggingDrawsTheBowAndReleaseShoots()
    {
        Host.Start();
        Host.Stage("Easy");
        Transform grip = GameObject.Find("Trigger").transform, bow = GameObject.Find("Bow").transform;
        Vector3 rest = grip.position;
        // (-6.3, -1) is under 0.5 from the bow, so the grip stays.
        Host.Run("press 172 288", "drag 186 288", "wait 0.1");
        Assert.Equal(rest, grip.position);
        // Drawing to (69, 251) pulls the grip 1.2 units from the bow. The bow must face the grip,
        // and its line must bend: point 8 follows the grip's x and point 17 sits on BowBottom.
        Host.Run("drag 69 251", "wait 0.2");
        Assert.Equal(1.2f, Vector3.Distance(grip.position, bow.position), 3);
        Assert.Equal(0, Vector3.Distance(bow.forward, (grip.position - bow.position).normalized), 3);
        Assert.Equal(grip.position.x, bow.GetComponent<LineRenderer>().GetPosition(8).x, 3);
        Assert.Equal(0, Vector3.Distance(GameObject.Find("BowBottom").transform.position, bow.GetComponent<LineRenderer>().GetPosition(17)), 3);

        // On release the arrow shows with an x speed above 10 and one arrow is used. The grip
        // sprite hides until the bow is ready again 2 s later.
        string shown = Host.Run("release", "wait 0.1", "show");
        GameObject arrow = GameObject.Find("Arrow(Clone)");
        Assert.True(arrow.GetComponent<SpriteRenderer>().enabled);
        Assert.True(arrow.GetComponent<Rigidbody>().velocity.x > 10);
        Assert.Contains("Arrows: 4", shown);
        Assert.False(grip.GetComponent<SpriteRenderer>().enabled);
        Host.Run("wait 2");
        Assert.True(grip.GetComponent<SpriteRenderer>().enabled);
    }

    /// <summary>
    /// Each draw height picks a ring: black 5, blue 15, red 30, yellow 45. Only yellow gives the
    /// arrow back, so Arrows stays at 5.
    /// </summary>
    [Theory]
    [InlineData(240, "Score: 5", "Arrows: 4")]
    [InlineData(245, "Score: 15", "Arrows: 4")]
    [InlineData(251, "Score: 30", "Arrows: 4")]
    [InlineData(256, "Score: 45", "Arrows: 5")]
    public void RingsScoreAndYellowGivesTheArrowBack(int y, string score, string arrows)
    {
        Host.Start();
        Host.Stage("Easy");
        // The expected 2.48 s is the 124 frames named below at 0.02 s each.
        float timer = GameController.gameController.timer;
        string shown = Host.Shoot(y) + Host.Run("show");
        Assert.Contains(score, shown);
        Assert.Contains(arrows, shown);
        // The shot and the show take 124 frames; yellow adds 3 s.
        Assert.Equal(timer - 2.48f + (y == 256 ? 3 : 0), GameController.gameController.timer, 2);
    }

    [Fact]
    public void BubbleRisesFadesAndGoes()
    {
        Host.Start();
        Host.Stage("Easy");
        // Waiting only 0.5 s catches the bubble soon after it appears.
        Host.Shoot(wait: 0.5f);
        TextMesh bubble = Host.Find<TextMesh>("ScoreBubble(Clone)");
        Assert.Equal("45+", bubble.text);
        float y = bubble.transform.position.y;
        Host.Run("wait 1");
        // In one second the bubble must rise 0.4 to 0.6 units, with its alpha between 0.3 and 0.6.
        // One more second and it is destroyed, which Unity's == null sees.
        Assert.InRange(bubble.transform.position.y - y, 0.4f, 0.6f);
        Assert.InRange(bubble.color.a, 0.3f, 0.6f);
        Host.Run("wait 1");
        Assert.True(bubble == null);
    }

    [Fact]
    public void ThreeHitsOfOneColourAddTheBonusAndAMissBreaksTheRun()
    {
        Host.Start();
        Host.Stage("Easy");
        // Yellow, yellow, a miss, then yellow: the miss breaks the run, so only 3 × 45 is scored
        // and no bonus is added.
        Host.Shoot();
        Host.Shoot();
        Host.Shoot(300);
        Host.Shoot();
        Assert.Equal(45 * 3, LevelManager.instance.Score);
        Host.Shoot();
        // Two more yellows make three in a row, and the bonus of 135 is shown and added, for 45 ×
        // 5 + 135 in all.
        Host.Shoot(wait: 0.5f);
        Assert.Contains("Bonus 135+", Host.Run("show"));
        Assert.Equal(45 * 5 + 135, LevelManager.instance.Score);
    }

    [Fact]
    public void BonusRunCountsSameColourHitsInARow()
    {
        Host.Start();
        Host.Stage("Easy");
        GameEnum.Colors[] hits = { GameEnum.Colors.Red, GameEnum.Colors.Red, GameEnum.Colors.Blue, GameEnum.Colors.Blue, GameEnum.Colors.None, GameEnum.Colors.Blue, GameEnum.Colors.Blue, GameEnum.Colors.Blue, GameEnum.Colors.Blue };
        // HatTrick takes one colour per hit. Red, Red is broken by Blue; Blue, Blue is broken by
        // None; the third Blue after that, at index 7, is the only result that is not None. The
        // fourth Blue returns None again.
        GameEnum.Colors[] runs = hits.Select(BonusManager.instance.HatTrick).ToArray();
        Assert.Equal(new[] { 7 }, Enumerable.Range(0, runs.Length).Where(i => runs[i] != GameEnum.Colors.None));
        Assert.Equal(GameEnum.Colors.Blue, runs[7]);
    }

    [Fact]
    public void BrokenArrowShowsAndFadesThenTheBoardMoves()
    {
        Host.Start();
        Host.Stage("Easy");
        Transform board = GameObject.Find("Board").transform;
        Host.Shoot(wait: 1);
        // One second after the shot, the broken arrow's child sprite sits at x 2.5 to 3, part way
        // through its fade. Two seconds later it is fully faded and the board has moved within x
        // 0.5 to 4.5 and y -2.5 to 2.
        SpriteRenderer broken = GameObject.Find("broken arrow").transform.GetChild(0).GetComponent<SpriteRenderer>();
        Assert.InRange(broken.transform.position.x, 2.5f, 3);
        Assert.InRange(broken.color.a, 1 / 255f, 254 / 255f);
        Assert.Equal(new Vector3(3, 0, 0), board.position);
        Host.Run("wait 2");
        Assert.True(broken.color.a <= 0);
        Assert.NotEqual(new Vector3(3, 0, 0), board.position);
        Assert.InRange(board.position.x, 0.5f, 4.5f);
        Assert.InRange(board.position.y, -2.5f, 2);
    }

    [Theory]
    [InlineData(GameEnum.Theme.Snow, true)]
    [InlineData(GameEnum.Theme.Desert, true)]
    [InlineData(GameEnum.Theme.Classic, false)]
    public void ThemePicksTheBackgroundAndTheBubbleColour(GameEnum.Theme theme, bool black)
    {
        // Prefs are cleared by hand and then kept so that the seeded theme survives Start.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Theme", (int)theme);
        Host.Start(keepPrefs: true);
        Host.Stage("Easy");
        Assert.Equal(theme.ToString(), Host.Find<SpriteRenderer>("Background").sprite.name);
        Host.Shoot(wait: 0.5f);
        // Snow and Desert expect a bubble with a red channel of 0, Classic one with a red channel
        // of 1.
        Assert.Equal(black ? 0 : 1, Host.Find<TextMesh>("ScoreBubble(Clone)").color.r);
    }
}
