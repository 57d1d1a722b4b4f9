using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The rules that the jobs rest on: saved scores, texts and the high score tables.
public class RulesTests : GameTest
{
    [Fact]
    public void ScoreIsSavedUnderHashedKeysAndReadBack()
    {
        Assert.Null(GRScoreInt.Get("gameTot"));

        GRScoreInt score = Score(187);
        score.counter = 2;
        score.Save("gameTot");

        Assert.False(PlayerPrefs.HasKey("gameTot"));
        Assert.True(PlayerPrefs.HasKey(GRHash.GetHash("gameTot")));
        GRScoreInt read = GRScoreInt.Get("gameTot");
        Assert.Equal(187, read.score);
        Assert.Equal(2, read.counter);
    }

    [Fact]
    public void StringTableReplacesTheToken()
    {
        Assert.Equal("You have 3 coins. Each game you finish earns a coin to unlock themes.",
            StringTable.Get(Strings.THEME_UNLOCK_INFO, "<credits>", "3"));
    }

    [Fact]
    public void LocalScoresKeepTheTwelveBestNewestFirstOnATie()
    {
        LocalLeaderboard board = LocalLeaderboard.instance;
        board.SubmitScore(120, 3);
        board.SubmitScore(187, 6);
        board.SubmitScore(120, 2);
        Assert.Equal(new[] { 187, 120, 120, 0 }, new[] { board.GetScoreAt(0), board.GetScoreAt(1), board.GetScoreAt(2), board.GetScoreAt(3) });
        Assert.Equal(2, board.GetStrikesAt(1));

        for (int i = 0; i < LocalLeaderboard.TOP_COUNT; i++) board.SubmitScore(100, 1);
        board.SubmitScore(50, 0);
        Assert.Equal(100, board.GetScoreAt(LocalLeaderboard.TOP_COUNT - 1));
    }

    [Fact]
    public void HighScoreCountsTiesAndIsKept()
    {
        GRLeaderboard board = GRLeaderboard.GetLeaderboardByName(Prefs.LOCAL_LEADERBOARD);
        Assert.True(board.SubmitScore(Score(180)));
        Assert.False(board.SubmitScore(Score(150)));
        Assert.True(board.SubmitScore(Score(180)));
        Assert.Equal(180, board.GetScore().score);
        Assert.Equal(2, board.GetScore().counter);

        Assert.True(board.SubmitScore(Score(200)));
        Assert.Equal(1, board.GetScore().counter);
        Restart();
        Assert.Equal(200, GRLeaderboard.GetLeaderboardByName(Prefs.LOCAL_LEADERBOARD).GetScore().score);
    }
}
