/*
 * Plays bowling through the text commands that a player's touches become. Each test starts a game
 * from the menu's Play button, rolls by dragging up from the ball at (160, 324), and then checks
 * the printed log, the shown screen lines and the score manager. Most checks wait out rolls with
 * fixed waits, so their timings and frame totals depend on the ball and pin physics.
 */
using UnityEngine;
using Xunit;

// A game of bowling played as the player plays it, from the main menu's Play button.
public class BowlingTests : GameTest
{
    const string PLAY = "click 160 185", PAUSE = "click 290 70";
    /// <summary>
    /// Only the drag's end x differs, and it aims the ball. As the totals below show, an end x of
    /// 156 downs all ten pins, 158 downs nine, and 180, rolled next, takes the last one.
    /// </summary>
    const string STRIKE = "drag 160 324 156 150 5", NINE = "drag 160 324 158 150 5", LAST_ONE = "drag 160 324 180 150 5";
    /// <summary>
    /// NONE is the same drag as SIX. Rolled as the second ball, it follows the first ball's path
    /// where the pins are already down, so the frame stays at 6.
    /// </summary>
    const string SIX = "drag 160 324 160 150 5", NONE = "drag 160 324 160 150 5", GUTTER = "drag 160 324 260 150 5";

    public BowlingTests()
    {
        Run(PLAY, "wait 0.1");
    }

    /// <summary>
    /// With no ball shown this gives NaN, and every comparison with NaN is false, so the hook
    /// checks fail instead of passing.
    /// </summary>
    static float BallScreenX()
    {
        foreach (string line in Host.Shown())
            if (line.StartsWith("Renderer Ball at ("))
                return float.Parse(line.Substring(18).Split(',')[0]);
        return float.NaN;
    }

    static int PinsShown() => Shown().Split("Renderer Pin(Clone)").Length - 1;

    [Fact]
    public void BallIsPickedUpAndRolledIntoThePins()
    {
        Assert.Contains("\"Pick up the ball\"", Shown());
        Assert.Equal(new Color(66 / 255f, 68 / 255f, 160 / 255f), InGameGUI.instance.textStyle.normal.textColor);
        // Pressing on the ball without moving and then running one frame picks the ball up.
        Host.Pointer(160, 324, true, false);
        Host.Frame();
        Assert.Contains("\"Drag up to roll the ball\"", Shown());

        string printed = Run(SIX, "wait 1");
        Assert.Contains("Flurry event BowlingRolls", printed);
        Assert.True(Camera.main.transform.position.x < 0);
        printed += Run("wait 2.5");
        Assert.InRange(Camera.main.transform.position.x, -14, -10);
        printed += Run("wait 4.5");
        Assert.Contains("Sound scribble", printed);

        Assert.Contains("\"Frame 1\"", Shown());
        Assert.Equal(4, PinsShown());
        Assert.Equal(6, ScoreManagerClassic.instance.GetScore(0, 0));
    }

    [Fact]
    public void SwipeInTheSpinZoneHooksTheBall()
    {
        Run(SIX, "swipe 100 300 250 300 5", "wait 1");
        Assert.True(BallScreenX() > 180);

        // a swipe still held as the ball leaves the zone is over: the next ball's swipe hooks it its own way
        Run("wait 8", NONE, "wait 1.2", "swipe 100 300 250 300 150", "wait 6", NONE, "swipe 250 300 100 300 5", "wait 1");
        Assert.True(BallScreenX() < 160);
    }

    [Fact]
    public void BallPutDownByTouchTurnsTheLaneBack()
    {
        GameObject control = BallControlBase.instance.gameObject;
        Object.Destroy(BallControlBase.instance);
        control.AddComponent<BallControlTouch>();
        // A swipe that starts and ends on the ball is a touch lifted in place, which puts the ball
        // down.
        Run("wait 0.02", "swipe 160 324 160 324 20", "wait 0.1");
        Assert.Same(LaneController.instance.texture1, LaneController.instance.switchMatObj1.renderer.material.mainTexture);
    }

    [Fact]
    public void GutterBallScoresNothing()
    {
        // There is no wait here, so WaitFor can catch the gutter message while it is still shown.
        Run(GUTTER);
        Assert.True(WaitFor("Renderer Message Gutterball", 4));
        Assert.Contains("Sound lose", Printed);
        Run("wait 4");
        Assert.Equal(0, ScoreManagerClassic.instance.GetScore(0, 0));
        Assert.Contains("\"Frame 1\"", Shown());
    }

    [Fact]
    public void ClassicGameEndsInTheRecapAndIsKept()
    {
        string[][] frames = {
            new[] { STRIKE }, new[] { NINE, LAST_ONE }, new[] { SIX, NONE }, new[] { STRIKE }, new[] { STRIKE },
            new[] { NINE, LAST_ONE }, new[] { SIX, NONE }, new[] { STRIKE }, new[] { NINE, LAST_ONE }, new[] { NINE, LAST_ONE, STRIKE } };
        // These are per-frame totals. Frame 4 is its strike plus the next two balls, 10 + 10 + 9 =
        // 29, and the tenth frame's spare earns a bonus ball, 9 + 1 + 10 = 20; all ten frames add
        // up to 172.
        int[] totals = { 20, 16, 6, 29, 20, 16, 6, 20, 19, 20 };
        for (int frame = 0; frame < 10; frame++)
            foreach (string ball in frames[frame]) Run(ball, "wait 7.5");
        int sheet = 0;
        for (int frame = 0; frame < 10; frame++)
        {
            Assert.Equal(totals[frame], ScoreManagerClassic.instance.GetScoreTotal(frame));
            sheet += ScoreManagerClassic.instance.GetScoreTotal(frame);
        }
        Assert.Equal(1, ScoreManagerClassic.instance.GetScore(9, 1));
        Assert.Equal(10, ScoreManagerClassic.instance.GetScore(9, 2));

        Assert.True(WaitFor("\"Your Score\"", 4));
        Assert.Contains("Label (0,104,320,32) \"" + sheet + "\"", Shown());
        Assert.Contains("Toolbar (0,334,320,26) Local | [Stats]", Shown());
        Assert.Contains("Button (60,160,200,50) \"Play Again\"", Shown());
        Assert.Contains("Flurry event GamesPlayed", Printed);
        Assert.Contains("Flurry event Strikes", Printed);
        Assert.Contains("Flurry event Spares", Printed);
        Assert.Contains("Sound win", Printed);

        Run(PLAY, "wait 0.1");
        Assert.Contains("\"Pick up the ball\"", Shown());
        Assert.Equal(-1, ScoreManagerClassic.instance.GetScore(0, 0));

        Restart();
        Assert.Contains("\"You have 1 coin.", Shown());
        Run("click 50 345", "wait 0.1");
        Assert.Contains("Label (252,370,58,60) \"" + sheet + "\"", Shown());
        // The five strikes are frames 1, 4, 5 and 8 plus the tenth frame's bonus ball.
        Assert.Contains("Box (252,370,58,60) \"Strikes\\n5\\n", Shown());
        Run("click 160 345", "wait 0.1");
        // The stats read 1 game, 0 perfect games, 5 strikes, and an average that, after a single
        // game, equals that game's score.
        Assert.Contains("\"1\\n0\\n5\\n" + sheet + "\"", Shown());
    }

    [Fact]
    public void PauseStopsTheGameUntilResumedOrDropped()
    {
        Run(SIX, "wait 0.5", PAUSE, "wait 0.1");
        float x = Ball.instance.transform.position.x;
        Run("wait 1");
        Assert.Equal(x, Ball.instance.transform.position.x);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Label (20,67,280,100) \"Paused\"", Shown());
        Assert.DoesNotContain("Renderer Ball", Shown());

        Run("click 290 70", "wait 0.1");
        Assert.Contains("\"Settings\"", Shown());
        Run("click 290 70", "wait 0.1");
        Assert.Contains("\"Paused\"", Shown());

        Run("click 160 185", "wait 0.5");
        Assert.True(Ball.instance.transform.position.x < x);
        Assert.Contains("Renderer Ball", Shown());

        // The button at y 237 drops the game: the ball is destroyed and the main menu comes back.
        Run(PAUSE, "wait 0.1", "click 160 237", "wait 0.1");
        Assert.False(Ball.instance);
        Assert.Contains("\"Play\"", Shown());
    }

    [Fact]
    public void LoadedAdShowsAtTheNextGamesStart()
    {
        Assert.Contains("MoPub requestInterstitalAd", Printed);
        Assert.Contains("MoPub interstitial loaded", Printed);
        Assert.DoesNotContain("MoPub showInterstitalAd", Printed);

        // The interstitial loaded at start is shown only once a later game is started from the
        // menu.
        string printed = Run(PAUSE, "wait 0.1", "click 160 237", "wait 0.1", PLAY, "wait 0.1");
        Assert.Contains("MoPub showInterstitalAd", printed);
    }
}
