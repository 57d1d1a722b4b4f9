/*
 * Scores arcade mode, where each roll scores the pins it knocks down and frameNumber counts rolls.
 * Each roll starts on a full rack, a strike earns extra balls, and each other roll uses one ball.
 * EndRoll starts DelayEndRoll, which waits for pins and scribbles, scores the roll, broadcasts
 * UpdateScoreBoard and plays a gutter or strike message. ReloadLane then either re-racks through a
 * ResetGame broadcast or starts DelayGameOver, which saves and submits the score and updates stats
 * before broadcasting GameOver.
 */
using UnityEngine;
using System.Collections;

public class ScoreManagerArcade : MonoBehaviour
{
    /// <summary>
    /// Worked example: a game starts with 10 balls. A strike skips the decrement in ReloadLane and
    /// ScoreRoll adds 2, so 10 becomes 12, and a following miss leaves 11.
    /// </summary>
    private static int ARCADE_BALLS = 10;
    private static int ARCADE_BONUS = 2;

    public static ScoreManagerArcade instance;

    GRScoreInt arcadeScore = new GRScoreInt();

    int arcadeBallCount;

    int frameNumber;
    int strikeCount;
    int gameStrikeCount;

    public int activePinPops;
    bool gutterBall;

    int[] strikeMessages = new int[] {
        MessageManager.IMAGE_STRIKE,
        MessageManager.IMAGE_DOUBLE,
        MessageManager.IMAGE_TURKEY,
        MessageManager.IMAGE_BAGGER,
        MessageManager.IMAGE_BAGGER,
        MessageManager.IMAGE_SIX_PACK,
        MessageManager.IMAGE_BAGGER,
        MessageManager.IMAGE_BAGGER,
        MessageManager.IMAGE_BAGGER,
        MessageManager.IMAGE_BAGGER,
        MessageManager.IMAGE_BAGGER,
        MessageManager.IMAGE_PERFECT,
    };

    void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        ResetFrameScores();
    }

    void CleanUpAlley()
    {
    }

    public void PreNewGame()
    {
        StartFrame();
        ResetFrameScores();
    }

    /// <summary>
    /// Unlike in classic mode, StartFrame here also zeroes the running score.
    /// </summary>
    public void StartFrame()
    {
        frameNumber = 0;
        strikeCount = 0;
        activePinPops = 0;
        arcadeScore.score = 0;
        gutterBall = false;
    }

    public int GetFrameNumber()
    {
        return frameNumber + 1;
    }

    public void GutterBall()
    {
        gutterBall = true;
    }

    public void EndRoll()
    {
        StartCoroutine(DelayEndRoll());
    }

    public IEnumerator DelayEndRoll()
    {
        // Waits 1 s, then at most 2 more seconds for the pins to settle, and scores anyway after
        // that; the wait on activePinPops that follows has no time limit.
        yield return new WaitForSeconds(1.0f);

        float maxTime = 2.0f;
        // delay until pins are done moving
        while (!PinManager.instance.ArePinsSleeping())
        {
            yield return 0;
            maxTime -= Time.deltaTime;
            if (maxTime < 0.0f)
            {
                break;
            }
        }
        while (activePinPops != 0)
        {
            yield return 0;
        }

        // Freezing the pins keeps them from moving after they have been counted.
        PinManager.instance.PutPinsToSleep();

        int rollScore = ScoreRoll();

        // add to round score
        arcadeScore.score += rollScore;

        // update the scoreboard
        RootGameObject.instance.gameObject.BroadcastMessage("UpdateScoreBoard");

        if (gutterBall)
        {
            // A gutter ball message takes priority over a strike message.
            yield return StartCoroutine(MessageManager.instance.PlayMessage(MessageManager.IMAGE_GUTTERBALL, 0));
        }
        else if (strikeCount > 0)
        {
            gameStrikeCount++;
            GRFlurry.logEvent(Prefs.FLURRY_ARCADE_STRIKE);          
            // Every arcade strike shows strikeMessages[1], the double banner, with bagger number
            // 1, whatever the streak length.
            yield return StartCoroutine(MessageManager.instance.PlayMessage(strikeMessages[1], 1));
        }
        
        ReloadLane(rollScore == 10);
    }

    void ReloadLane(bool strike)
    {
        activePinPops = 0;
        gutterBall = false;

        bool gameOver = false;

        // Only a non-strike roll uses up a ball, so the game ends after the non-strike roll that
        // brings the count to 0.
        if (!strike)
        {
            arcadeBallCount--;

            if (arcadeBallCount <= 0)
            {
                gameOver = true;
            }
        }

        frameNumber++;

        if (gameOver)
        {
            StartCoroutine(DelayGameOver());
        }
        else
        {
            // Always passes true, so every arcade roll faces a full rack of ten pins.
            RootGameObject.instance.gameObject.BroadcastMessage("ResetGame", true);
        }
    }

    IEnumerator DelayGameOver()
    {
        Debug.Log("DelayGameOver");

        // save the score
        arcadeScore.Save(Prefs.PREF_GAME_TOTAL);

        // The finished score is saved, submitted to the arcade board and the server, added to the
        // local arcade list and stats, and logged, and GameOver is broadcast 2 s later.
        GRLeaderboard netBoard = GRLeaderboard.GetLeaderboardByName(Prefs.ARCADE_LEADERBOARD);

        // update net high score if needed
        netBoard.SubmitScore(arcadeScore);
        netBoard.SubmitToServer();

        // update local high score if needed
        LocalArcadeLeaderboard.instance.SubmitScore(arcadeScore.score, gameStrikeCount);
        
        GameStats.IncrementStat(GameStats.STAT_ARCADE_GAMES_PLAYED);
        GameStats.AddToStat(GameStats.STAT_ARCADE_TOTAL_SCORE, arcadeScore.score);
        GameStats.AddToStat(GameStats.STAT_ARCADE_STRIKE, gameStrikeCount);

        GRFlurry.logEvent(Prefs.FLURRY_ARCADE_GAMES_PLAYED);

        yield return new WaitForSeconds(2.0f);

        RootGameObject.instance.gameObject.BroadcastMessage("GameOver");
    }
    

    void ResetFrameScores()
    {
        arcadeBallCount = ARCADE_BALLS;

        strikeCount = 0;
        gameStrikeCount = 0;
    }

    private int ScoreRoll()
    {
        int pinsDown = PinManager.instance.GetDownCount();

        // Because each roll gets a fresh rack, pinsDown is that roll's own count from 0 to 10, and
        // only 10 extends the strike streak and the ball count.
        if (pinsDown == 10)
        {
            strikeCount++;
            arcadeBallCount += ARCADE_BONUS;
        }
        else
        {
            strikeCount = 0;
        }

        return pinsDown;
    }

    public int GetBallCount()
    {
        return arcadeBallCount;
    }

    public int GetScore()
    {
        return arcadeScore.score;
    }
}
