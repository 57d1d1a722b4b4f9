using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Rules that need no frame.
public class RulesTests
{
    public RulesTests()
    {
        Host.Reset(typeof(GRHash).Assembly);
    }

    [Fact]
    public void ScoreIsSavedUnderHashedKeysAndReadBack()
    {
        Assert.Null(GRScoreInt.Get("gameTot"));

        GRScoreInt score = new GRScoreInt();
        score.score = 187;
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
}
