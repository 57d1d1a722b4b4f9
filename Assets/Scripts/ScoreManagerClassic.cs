/*
 * Scores classic ten-frame bowling. After each ball, EndRoll starts DelayEndRoll, which waits for
 * the pins and then has ScoreRoll store that ball's pin count in frameScore and update the strike
 * streak. It broadcasts UpdateScoreBoard, plays a gutter, strike or spare message and calls
 * ReloadLane. ReloadLane advances the roll and frame counters and either broadcasts ResetGame with
 * a re-rack flag or starts DelayGameOver. GetScoreTotal works out each frame's points with strike
 * and spare bonuses from the stored rolls, and CalcScore adds them up.
 */
using UnityEngine;
using System.Collections;

public class ScoreManagerClassic : MonoBehaviour
{
    // Frame info
    private static int
        FRAME_COUNT = 10,
        MAX_ROLLS = 3;

    /// <summary>
    /// Holds the pins knocked down by each ball of one frame on its own, not the running count,
    /// with -1 for a ball not yet rolled. There are FRAME_COUNT frames of MAX_ROLLS slots each, and
    /// only the tenth frame ever fills the third slot.
    /// </summary>
    class FrameScore
    {
        public GRScoreInt[] roll;

        public FrameScore()
        {
            roll = new GRScoreInt[MAX_ROLLS];
            for (int i = 0; i < MAX_ROLLS; i++)
            {
                roll[i] = new GRScoreInt();
            }
        }

        ~FrameScore()
        {
            for (int i = 0; i < MAX_ROLLS; i++)
            {
                roll[i] = null;
            }
        }
    }

    // instance for this class
    public static ScoreManagerClassic instance;

    int frameNumber;
    int rollNumber;
    int strikeCount; // current count of strikes in a row
    FrameScore[] frameScore;
    int gameStrikeCount; // count of strikes in a game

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
        // The ten FrameScore objects are created once here, and ResetFrameScores reuses them for
        // each game by writing -1 into every roll.
        frameScore = new FrameScore[FRAME_COUNT];
        for (int i = 0; i < FRAME_COUNT; i++)
        {
            frameScore[i] = new FrameScore();
        }
    }

    // Use this for initialization
    void Start()
    {
        ResetFrameScores();
    }

    /// <summary>
    /// Leaves frameScore null, so no scoring method on this component can run afterwards.
    /// </summary>
    void CleanUpAlley()
    {
        for (int i = 0; i < FRAME_COUNT; i++)
        {
            frameScore[i] = null;
        }
        frameScore = null;
    }

    public void PreNewGame()
    {
        StartFrame();
        ResetFrameScores();
    }

    /// <summary>
    /// Resets the frame and roll counters but not the recorded rolls; PreNewGame pairs it with
    /// ResetFrameScores.
    /// </summary>
    public void StartFrame()
    {
        frameNumber = 0;
        rollNumber = 0;
        strikeCount = 0;
        activePinPops = 0;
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
        yield return new WaitForSeconds(1.0f);

        // Waits 1 s, then up to 2 more for the pins to settle, then without any limit until every
        // scribble has finished before counting.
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

        PinManager.instance.PutPinsToSleep();

        // ScoreRoll must run before the message checks and ReloadLane, which read the roll it
        // stores and the streak it updates.
        int rollScore = ScoreRoll();

        // update the scoreboard
        RootGameObject.instance.gameObject.BroadcastMessage("UpdateScoreBoard");

        if (gutterBall)
        {
            yield return StartCoroutine(MessageManager.instance.PlayMessage(MessageManager.IMAGE_GUTTERBALL, 0));
        }
        else if (strikeCount > 0)
        {
            gameStrikeCount++;
            // A perfect game is 12 strikes in a row, the length of strikeMessages: nine first-ball
            // strikes plus three in the tenth frame.
            if (strikeMessages.Length == strikeCount)
            {
                GameStats.IncrementStat(GameStats.STAT_PERFECT);
            }
            
            GRFlurry.logEvent(Prefs.FLURRY_STRIKE);
            if (strikeCount == 3)
            {
                GRFlurry.logEvent(Prefs.FLURRY_TURKEY);
            }
            else if (strikeCount == 6)
            {
                GRFlurry.logEvent(Prefs.FLURRY_SIX_PACK);
            }
            else if (strikeMessages.Length == strikeCount)
            {
                GRFlurry.logEvent(Prefs.FLURRY_PERFECT_GAME);
            }
            
            // strikeCount cannot exceed 12 within one game, so strikeCount - 1 stays inside the
            // table: 1 shows the strike banner, 2 double, 3 turkey, 4 and 5 bagger with the count,
            // 6 six pack, and 12 perfect.
            yield return StartCoroutine(MessageManager.instance.PlayMessage(strikeMessages[strikeCount-1], strikeCount));
        }
        else if (IsSpare(frameNumber, rollNumber))
        {
            // rollNumber still names the ball just scored, since ReloadLane advances it only
            // afterwards.
            GRFlurry.logEvent(Prefs.FLURRY_SPARE);
            yield return StartCoroutine(MessageManager.instance.PlayMessage(MessageManager.IMAGE_SPARE, 0));
        }
        
        // rollScore counts every pin down in the rack so far, so a second-ball spare also passes
        // 10; in frames one to nine that changes nothing, because the second ball ends the frame
        // anyway.
        ReloadLane(rollScore == 10);
    }

    void ReloadLane(bool strike)
    {
        activePinPops = 0;
        gutterBall = false;

        // After this increment, rollNumber is the number of balls already thrown in the current
        // frame.
        rollNumber++;
        bool newFrame = true;
        bool gameOver = false;
        bool newPinSet = false;

        // The tenth frame never advances frameNumber; it ends the game instead.
        if (frameNumber == FRAME_COUNT - 1)
        {
            newFrame = false;

            if (rollNumber >= MAX_ROLLS)
            {
                gameOver = true;
            }
            else
            {
                // if we got a strike or spare, we need a new set of pins
                if ((rollNumber == 1 && frameScore[frameNumber].roll[0].score == 10) ||
                    (rollNumber == 2 && frameScore[frameNumber].roll[1].score == 10) ||
                    (rollNumber == 2 && (frameScore[frameNumber].roll[0].score + frameScore[frameNumber].roll[1].score == 10)))
                {
                    // Example: 7 then 3 gives rollNumber 2 and a sum of 10, so the pins are
                    // re-racked. After 10 then 4 they are not, and the third ball faces the six
                    // pins left standing.
                    newPinSet = true;
                }

                // No strike on the first ball and no spare ends the game
                if (rollNumber == 2 && frameScore[frameNumber].roll[0].score != 10 &&
                    frameScore[frameNumber].roll[0].score + frameScore[frameNumber].roll[1].score < 10)
                {
                    // Example: 6 then 3 sums to 9 with no first-ball strike, so the game ends
                    // after two balls.
                    gameOver = true;
                }
            }
        }
        else
        {
            // New ball if we haven't rolled 2 yet
            if (rollNumber == 1)
            {
                newFrame = false;
            }
            // if it's a strike start a new frame
            if (strike)
            {
                // A first-ball strike ends frames one to nine at once, resetting rollNumber to 0
                // and racking all ten pins.
                newFrame = true;
            }
        }

        if (newFrame)
        {
            rollNumber = 0;
            frameNumber++;
        }

        if (gameOver)
        {
            StartCoroutine(DelayGameOver());
        }
        else
        {
            // True re-racks every pin; false resets the standing pins and hides the fallen ones
            // for the next ball.
            RootGameObject.instance.gameObject.BroadcastMessage("ResetGame", newFrame || newPinSet);
        }
    }

    IEnumerator DelayGameOver()
    {
        GRScoreInt total = CalcScore();

        // save the score
        total.Save(Prefs.PREF_GAME_TOTAL);

        // The classic total goes to the board named LOCAL_LEADERBOARD, is sent to the server, and
        // is then added to the LocalLeaderboard list with the game's strike count.
        GRLeaderboard localBoard = GRLeaderboard.GetLeaderboardByName(Prefs.LOCAL_LEADERBOARD);

        // update net high score if needed
        localBoard.SubmitScore(total);
        localBoard.SubmitToServer();

        LocalLeaderboard.instance.SubmitScore(total.score, gameStrikeCount);

        GameStats.IncrementStat(GameStats.STAT_GAMES_PLAYED);
        GameStats.AddToStat(GameStats.STAT_TOTAL_SCORE, total.score);
        GameStats.AddToStat(GameStats.STAT_STRIKE, gameStrikeCount);

        GRFlurry.logEvent(Prefs.FLURRY_GAMES_PLAYED);
        
        // Each finished classic game adds one coin.
        ThemeManager.instance.AddCoin();
        
        yield return new WaitForSeconds(2.0f);

        RootGameObject.instance.gameObject.BroadcastMessage("GameOver");
    }



    void ResetFrameScores()
    {
        for (int i = 0; i < FRAME_COUNT; i++)
        {
            for (int j = 0; j < MAX_ROLLS; j++)
            {
                // -1 marks a ball not yet rolled; GetScoreTotal reads it as unknown.
                frameScore[i].roll[j].score = -1;
            }
        }
        strikeCount = 0;
        gameStrikeCount = 0;
    }

    private int ScoreRoll()
    {
        // Pins hidden after an earlier ball count as down, so pinsDown is cumulative within a
        // rack.
        int pinsDown = PinManager.instance.GetDownCount();

        if (rollNumber == 0)
        {
            frameScore[frameNumber].roll[rollNumber].score = pinsDown;

            if (pinsDown == 10)
            {
                strikeCount++;
            }
            else
            {
                strikeCount = 0;
            }
        }
        else if (rollNumber == 1)
        {
            // Special case, 10th frame with 2nd roll being a strike
            if (frameNumber == FRAME_COUNT - 1 &&
                frameScore[frameNumber].roll[0].score == 10)
            {
                // After a tenth-frame strike the pins were re-racked, so pinsDown is this ball's
                // own count and a full 10 extends the streak.
                if (pinsDown == 10)
                {
                    strikeCount++;
                }
                else
                {
                    strikeCount = 0;
                }
                frameScore[frameNumber].roll[rollNumber].score = pinsDown;
            }
            else
            {
                strikeCount = 0;
                // Example: 7 pins on the first ball and 9 down now gives roll[1] = 2.
                frameScore[frameNumber].roll[rollNumber].score = pinsDown - frameScore[frameNumber].roll[0].score;
            }
        }
        else
        {
            // The rack was fresh for the third ball after a second-ball strike or a spare, so
            // pinsDown is that ball alone. Otherwise subtract roll[1]: after 10 and then 4,
            // knocking 5 more gives pinsDown 9 and roll[2] = 9 - 4 = 5.
            if (frameScore[frameNumber].roll[1].score == 10 ||
                (frameScore[frameNumber].roll[0].score != 10 && frameScore[frameNumber].roll[0].score + frameScore[frameNumber].roll[1].score == 10))
            {
                frameScore[frameNumber].roll[rollNumber].score = pinsDown;
            }
            else
            {
                frameScore[frameNumber].roll[rollNumber].score = pinsDown - frameScore[frameNumber].roll[1].score;
            }

            // Only a ten on the third ball extends the streak, for example 7, 3, then a strike.
            if (frameScore[frameNumber].roll[rollNumber].score == 10)
            {
                strikeCount++;
            }
            else
            {
                strikeCount = 0;
            }
        }

        // Returns the cumulative pins down, which DelayEndRoll compares with 10.
        return pinsDown;
    }

    public int GetScore(int frame, int roll)
    {
        return frameScore[frame].roll[roll].score;
    }

    /// <summary>
    /// Sums the ten frame totals. At game over every total is known; before that, each unfinished
    /// frame adds -1.
    /// </summary>
    public GRScoreInt CalcScore()
    {
        GRScoreInt total = new GRScoreInt();
        total.score = 0;

        for (int i = 0; i < FRAME_COUNT; i++)
        {
            total.score += GetScoreTotal(i);
        }

        return total;
    }

    /// <summary>
    /// Returns one frame's own points including bonus balls, not a running total, or -1 while any
    /// ball it needs is still unrolled.
    /// </summary>
    public int GetScoreTotal(int frame)
    {
        if (frameScore[frame].roll[0].score >= 0)
        {
            // Last frame works differently
            if (frame == FRAME_COUNT - 1)
            {
                // Examples: 10, 7, 2 gives 19; 7, 3, 5 gives 15; and 6, 3 gives 9 without needing
                // a third ball.
                int total = -1;
                if (frameScore[frame].roll[0].score >= 0)
                {
                    total = frameScore[frame].roll[0].score;
                }
                if (frameScore[frame].roll[1].score >= 0)
                {
                    total += frameScore[frame].roll[1].score;
                }
                else
                {
                    total = -1;
                }

                if (frameScore[frame].roll[0].score == 10 ||
                    frameScore[frame].roll[0].score + frameScore[frame].roll[1].score == 10)
                {
                    if (frameScore[frame].roll[2].score >= 0)
                    {
                        total += frameScore[frame].roll[2].score;
                    }
                    else
                    {
                        total = -1;
                    }
                }

                return total;
            }
            else if (IsStrike(frame))
            {
                // Example: a strike followed by 4 and 3 scores 17. A strike followed by another
                // strike has no second ball in that frame, so the next ball is read from two
                // frames on: X, X, 7 scores 27.
                int total = 10;
                bool returnScore = true;
                // Add in next 2 balls
                if (frameScore[frame + 1].roll[0].score >= 0)
                {
                    total += frameScore[frame + 1].roll[0].score;
                }
                else
                {
                    returnScore = false;
                }

                if (frameScore[frame + 1].roll[1].score >= 0)
                {
                    total += frameScore[frame + 1].roll[1].score;
                }
                else if (frame == 8) // the last frame has no frame after it
                {
                    // For frame index 8 the next frame is the tenth, whose second ball is always
                    // rolled after a first-ball strike, so reaching here means it is still
                    // unrolled; frame + 2 would also be out of range.
                    returnScore = false;
                }
                else if (frameScore[frame + 2].roll[0].score >= 0)
                {
                    total += frameScore[frame + 2].roll[0].score;
                }
                else
                {
                    returnScore = false;
                }
                
                if (returnScore)
                {
                    return total;
                }
                return -1;
            }
            else if (IsSpare(frame, 1))
            {
                // Example: 6 and 4 followed by a first ball of 8 scores 18. The ninth frame's
                // bonus comes from the tenth frame's first ball.
                int total = 10;
                bool returnScore = true;
                // Add in next ball
                if (frameScore[frame + 1].roll[0].score >= 0)
                {
                    total += frameScore[frame + 1].roll[0].score;
                }
                else
                {
                    returnScore = false;
                }

                if (returnScore)
                {
                    return total;
                }
                return -1;
            }
            else
            {
                // An open frame such as 6 and 2 scores 8, and -1 until the second ball is rolled.
                if (frameScore[frame].roll[1].score >= 0)
                {
                    return frameScore[frame].roll[0].score + frameScore[frame].roll[1].score;
                }
            }
        }
        return -1;
    }

    private bool IsStrike(int frame)
    {
        if (frameScore[frame].roll[0].score == 10)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A spare is a ball short of ten followed by one that brings the total to ten. On the tenth
    /// frame's third ball it also requires that roll 1 was neither a strike nor itself completing a
    /// spare: 10, 4, 6 is a spare, while 7, 3, 7 is not.
    /// </summary>
    private bool IsSpare(int frame, int rollNum)
    {
        if (rollNum > 0)
        {
            if (frame == FRAME_COUNT - 1 &&
                rollNum > 1)
            {
                if (!IsSpare(frame, rollNum - 1) &&
                    frameScore[frame].roll[1].score != 10 &&
                    frameScore[frame].roll[1].score + frameScore[frame].roll[2].score == 10)
                {
                    return true;
                }
            }
            else if (frameScore[frame].roll[rollNum - 1].score != 10 &&
                frameScore[frame].roll[rollNum - 1].score + frameScore[frame].roll[rollNum].score == 10)
            {
                return true;
            }
        }
        return false;
    }
}
