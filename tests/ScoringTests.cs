/*
 * Tests ten-pin scoring by driving the running game through the base class's Run, Shown and
 * Printed helpers. Roll fakes one ball by moving pins and calling the GUI and score singletons,
 * then polls the screen until the game is ready for the next ball or shows the recap. Each test
 * checks frame totals, on-screen messages, the recap label or pixels drawn onto the score sheet.
 */
using System.Text;
using UnityEngine;
using Xunit;

// Ten-frame scoring as the alley runs it: pins are knocked down, then the roll ends and is scored.
public class ScoringTests : GameTest
{
    public ScoringTests()
    {
        Run("click 160 185", "wait 0.1");
    }

    // Knocks down that many standing pins and ends the roll; returns all that the screen showed until the next ball
    // or the recap.
    static string Roll(int pins)
    {
        Component[] standing = RootGameObject.instance.gameObject.GetComponentsInChildren(typeof(Pin));
        // Moves the first pins found 3 units along z. It throws if fewer than pins Pin components
        // exist.
        for (int i = 0; i < pins; i++) standing[i].transform.position += new Vector3(0, 0, 3);
        InGameGUI.instance.BallRolled();
        // The score manager's EndRoll is called after the GUI's BallRolled.
        ScoreManagerClassic.instance.EndRoll();
        StringBuilder seen = new StringBuilder();
        string shown;
        // Polls every 0.02 s. The loop never ends if neither the pick-up label nor the recap
        // appears.
        do
        {
            Player.Run("wait 0.02");
            shown = Shown();
            seen.AppendLine(shown);
        } while (!shown.Contains("Label (0,260,320,240) \"Pick up the ball\"") && !shown.Contains("Your Score"));
        return seen.ToString();
    }

    static int Total(int frame) => ScoreManagerClassic.instance.GetScoreTotal(frame);

    [Fact]
    public void StrikeAndSpareEarnTheirBonusesAndAnOpenFrameItsPins()
    {
        Assert.Contains("Renderer Message Strike", Roll(10));
        // A strike frame reads -1 until both bonus balls are rolled. Then 10 + 7 + 3 = 20.
        Assert.Equal(-1, Total(0));
        Roll(7);
        Assert.Contains("Renderer Message Spare", Roll(3));
        Assert.Equal(20, Total(0));
        Roll(4);
        // The spare scores 10 + 4 = 14. Frame 2 stays -1 after one ball, then reaches 4 + 2 = 6.
        Assert.Equal(14, Total(1));
        Assert.Equal(-1, Total(2));
        Assert.DoesNotContain("Renderer Message", Roll(2));
        Assert.Equal(6, Total(2));
        Assert.Equal(3, ScoreManagerClassic.instance.GetFrameNumber() - 1);
    }

    [Fact]
    public void TenthFrameGivesAThirdBallOnlyAfterAStrikeOrSpare()
    {
        // Eighteen gutter balls fill frames one to nine, so 7 and 3 make a tenth-frame spare and
        // the 10 is a third ball: 7 + 3 + 10 = 20.
        for (int ball = 0; ball < 18; ball++) Roll(0);
        Roll(7);
        Assert.DoesNotContain("Your Score", Roll(3));
        Assert.Contains("Label (0,104,320,32) \"20\"", Roll(10));

        Run("click 160 185", "wait 0.1");
        for (int ball = 0; ball < 18; ball++) Roll(0);
        Roll(3);
        // An open tenth frame of 3 + 4 ends the game on its second ball with 7.
        Assert.Contains("Label (0,104,320,32) \"7\"", Roll(4));
    }

    // The sheet's pixel at x in the tenth frame's row of balls.
    static Color Sheet(int x)
    {
        Texture2D sheet = InGameGUI.instance.scoreBoardTexture;
        // Unity counts texture rows from the bottom, so this row is 47 pixels below the top.
        return sheet.GetPixels(x, sheet.height - 47, 1, 1, 0)[0];
    }

    [Fact]
    public void TenthFrameSheetMarksAGutterThenTenAsASpareAndAGutterThirdBallAsZero()
    {
        // Each font pixel holds its own place, so a sheet pixel tells the letter drawn there: spare (0, 56), zero (0, 72).
        Texture2D font = InGameGUI.instance.fontTexture;
        Color[] places = new Color[font.width * font.height];
        // Red holds the pixel's column and green holds its row.
        for (int i = 0; i < places.Length; i++) places[i] = new Color(i % font.width, i / font.width, 0);
        font.SetPixels(0, 0, font.width, font.height, places, 0);
        Run("click 290 70", "wait 0.1", "click 160 237", "wait 0.1", "click 160 185", "wait 0.1");

        // Nineteen gutter balls leave the tenth frame's first ball at 0, so the 10 is a spare.
        for (int ball = 0; ball < 19; ball++) Roll(0);
        Roll(10);
        Roll(0);
        Assert.Equal(new Color(0, 56, 0), Sheet(560));
        Assert.Equal(new Color(0, 72, 0), Sheet(580));
    }

    [Fact]
    public void TwelveStrikesMakeAPerfectGame()
    {
        string seen = "";
        // Ten strike frames at 30 each make 300. Each roll's screen text is appended so that the
        // earlier messages can also be checked.
        for (int ball = 0; ball < 12; ball++) seen += Roll(10);
        Assert.Contains("Renderer Message Turkey", seen);
        Assert.Contains("Renderer Message Six Pack", seen);
        Assert.Contains("Label (0,240,320,80) \"4\"", seen);
        Assert.Contains("Renderer Message Perfect", seen);
        Assert.Contains("Flurry event Turkeys", Printed);
        Assert.Contains("Flurry event SixPacks", Printed);
        Assert.Contains("Flurry event PerfectGames", Printed);
        Assert.Contains("Label (0,104,320,32) \"300\"", seen);
        Assert.Equal(1, GameStats.GetStat(GameStats.STAT_PERFECT));
    }
}
