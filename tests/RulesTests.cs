/*
 * Tests the rules beneath the game's screens by calling the score, string, leaderboard, friend and
 * ad classes directly rather than clicking. The assembly-wide attribute below turns off parallel
 * runs, since every test swaps the process's console output and drives the one shared game host.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The rules that the game rests on: saved scores, texts and the high score tables; friend images and game ads.
public class RulesTests : GameTest
{
    [Fact]
    public void ScoreIsSavedUnderHashedKeysAndReadBack()
    {
        // Nothing is stored yet, so reading gives null.
        Assert.Null(GRScoreInt.Get("gameTot"));

        GRScoreInt score = Score(187);
        score.counter = 2;
        score.Save("gameTot");

        // The value is stored only under the hashed form of its name.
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
        // Between the two 120s the newest comes first, so the one with 2 strikes, submitted last,
        // sits at index 1; an empty slot reads 0.
        Assert.Equal(new[] { 187, 120, 120, 0 }, new[] { board.GetScoreAt(0), board.GetScoreAt(1), board.GetScoreAt(2), board.GetScoreAt(3) });
        Assert.Equal(2, board.GetStrikesAt(1));

        for (int i = 0; i < LocalLeaderboard.TOP_COUNT; i++) board.SubmitScore(100, 1);
        board.SubmitScore(50, 0);
        // A board already full of 100s keeps 50 out, so the last slot still holds 100.
        Assert.Equal(100, board.GetScoreAt(LocalLeaderboard.TOP_COUNT - 1));
    }

    [Fact]
    public void HighScoreCountsTiesAndIsKept()
    {
        GRLeaderboard board = GRLeaderboard.GetLeaderboardByName(Prefs.LOCAL_LEADERBOARD);
        // A submit returns true when the score equals or beats the best. An equal score adds to
        // the count, while a higher score resets the count to 1.
        Assert.True(board.SubmitScore(Score(180)));
        Assert.False(board.SubmitScore(Score(150)));
        Assert.True(board.SubmitScore(Score(180)));
        Assert.Equal(180, board.GetScore().score);
        Assert.Equal(2, board.GetScore().counter);

        Assert.True(board.SubmitScore(Score(200)));
        Assert.Equal(1, board.GetScore().counter);
        Restart();
        board = GRLeaderboard.GetLeaderboardByName(Prefs.LOCAL_LEADERBOARD);
        Assert.Equal(200, board.GetScore().score);

        // Once the original board is destroyed, a lookup by name must find the copy that remains.
        GRLeaderboard reloaded = (GRLeaderboard)Object.Instantiate(board, Vector3.zero, Quaternion.identity);
        Object.Destroy(board.gameObject);
        Run("wait 0.02");
        Assert.Same(reloaded, GRLeaderboard.GetLeaderboardByName(Prefs.LOCAL_LEADERBOARD));
    }

    [Fact]
    public void FriendImagesAreDownloadedAgainAfterALogout()
    {
        BowlingFriendManager friends = new GameObject("Friends").AddComponent<BowlingFriendManager>();
        const string url = "http://friends.example/ann.png";
        friends.AddFriend("Ann", "1", url, 120, 1);
        Run("wait 0.04");
        friends.LogoutUser();
        friends.AddFriend("Ann", "1", url, 120, 1);
        Run("wait 0.04");
        // After the logout, the same URL has to be downloaded again, so an image for it must exist
        // once more.
        Assert.True(friends.GetImageForUrl(url));
    }

    [Fact]
    public void TappedGameAdOpensItsLink()
    {
        TelriNexGameAd ad = new GameObject("Game Ad").AddComponent<TelriNexGameAd>();
        ad.SetGameAd("http://ads.example/game.png", "http://ads.example/game");
        Run("wait 1.2", "click 160 70");
        ad.DrawAd();
        Assert.Contains("OpenURL http://ads.example/game", Printed);
    }
}
