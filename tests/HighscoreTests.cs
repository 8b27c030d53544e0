/*
 * Checks the highscore scene, which has loaded after four seconds. The all-time list shows points
 * and can switch to lengths. A fetch from a server that does not answer shows the error, and the
 * next list is fetched again from the test server. Locally stored scores are ranked by points.
 */
using UnityEngine;
using Xunit;

public class HighscoreTests
{
    [Fact]
    public void theAllTimeListShowsPointsThenLengths()
    {
        HighscoreManager manager = Play.scene<HighscoreManager>("highscores");
        Program.wait(4);
        manager.showAllTimeScores();
        Program.wait(0.2f);
        Assert.Equal(new[] { "1.", "Kari", "262.5p", "12" }, Play.shownTexts(Play.row(manager, 0)));
        Assert.Equal(new[] { "3.", "Jussi", "240.5p", "5" }, Play.shownTexts(Play.row(manager, 2)));
        Assert.False(Play.row(manager, 3).gameObject.active);
        manager.switchLengthAndPoints();
        Program.wait(0.2f);
        Assert.Equal(new[] { "1.", "Ola", "141.5m", "12" }, Play.shownTexts(Play.row(manager, 0)));
        Assert.False(Play.row(manager, 2).gameObject.active);
    }

    [Fact]
    public void aFailedFetchShowsTheErrorAndTheNextListTriesAgain()
    {
        HighscoreManager manager = Play.scene<HighscoreManager>("highscores");
        HighscoreFetcher fetcher = manager.GetComponent<HighscoreFetcher>();
        // Nothing listens on a free port, so the fetch from it fails.
        RegisterStart.serverUrl = "http://127.0.0.1:" + GameServer.freePort() + "/";
        Program.wait(4);
        manager.showAllTimeScores();
        Program.wait(0.2f);
        Assert.True(fetcher.errorMessage.active);
        // After a failed fetch the list sits at height 2000, and a successful one moves it away.
        Assert.Equal(2000, manager.scrollList.transform.position.y);

        RegisterStart.serverUrl = Program.server.url;
        manager.showDailyScores();
        Program.wait(0.2f);
        Assert.False(fetcher.errorMessage.active);
        Assert.Equal(new[] { "1.", "Jussi", "228p", "5" }, Play.shownTexts(Play.row(manager, 0)));
        Assert.NotEqual(2000, manager.scrollList.transform.position.y);
    }

    [Fact]
    public void theLocalListsArePlacedBestFirst()
    {
        HighscoreManager manager = Play.scene<HighscoreManager>("highscores");
        // Ann's points add up to 90 + 40 = 130 and Bo's to 100 + 50 = 150, so Bo leads. In
        // lengths, Ann's 130 m second jump was a fall and does not count, which leaves 110 m. Bo
        // fell on both jumps, so he has no row in the length list.
        HighscoreFetcher.tryToPushScoreToLocalHighScore(new Player("Ann", 3, "") { score1 = 90, meters1 = 110, score2 = 40, meters2 = 130, fall2 = true });
        HighscoreFetcher.tryToPushScoreToLocalHighScore(new Player("Bo", 5, "") { score1 = 100, meters1 = 100, fall1 = true, score2 = 50, meters2 = 99, fall2 = true });
        Program.wait(4);
        Assert.Equal(new[] { "1.", "Bo", "150p", "5" }, Play.shownTexts(Play.row(manager, 0)));
        Assert.Equal(new[] { "2.", "Ann", "130p", "3" }, Play.shownTexts(Play.row(manager, 1)));
        manager.switchLengthAndPoints();
        Program.wait(0.2f);
        Assert.Equal(new[] { "1.", "Ann", "110m", "3" }, Play.shownTexts(Play.row(manager, 0)));
        Assert.False(Play.row(manager, 1).gameObject.active);
    }
}
