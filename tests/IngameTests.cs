/*
 * Plays game scenes with the players given in the options as name:flag and checks what the GUI
 * shows: the standings and stored scores after two rounds, whose turn it is when, and how taps
 * move from one screen of a jump to the next.
 */
using System.Linq;
using Xunit;

public class IngameTests
{
    [Fact]
    public void twoPlayersPlayTwoRoundsToTheStandings()
    {
        IngameGUIMaster gui = Play.scene<IngameGUIMaster>("game", "Ann:3", "Bo:5");
        // Requests from earlier tests stay in the server's log, so only those after this count are
        // compared.
        int before = Play.requests().Count;
        Program.wait(65);

        Assert.Equal(new[] { "1. Bo", "193.5p" }, new[] { gui.playersEnd[0].playerName.Text, gui.playersEnd[0].total.Text });
        Assert.Equal(new[] { "2. Ann", "182.5p" }, new[] { gui.playersEnd[1].playerName.Text, gui.playersEnd[1].total.Text });
        Assert.False(gui.playersEnd[2].gameObject.active);
        Assert.Equal(new[] { "0 Bo 193.5", "1 Ann 182.5" }, Play.names(HighscoreFetcher.fetchLocalHighscores(false)));
        // Ann's longest jump, 131 m, was a fall: neither her length nor the top length counts it.
        Assert.Equal(new[] { "0 Ann 121.5", "1 Bo 112.5" }, Play.names(HighscoreFetcher.fetchLocalHighscores(true)));
        Assert.Equal(121.5f, PlayersInfo.getTopLength());
        Assert.Equal(new[] {
            "/event?name=firstRoundJump&easy=0",
            "/event?name=firstRoundJump&easy=0",
            "/savescore?name=Ann&flag=3&tlf=&points=182.5&length=121.5&easy=0",
            "/savescore?name=Bo&flag=5&tlf=&points=193.5&length=112.5&easy=0" }, Play.requests().Skip(before));
    }

    [Fact]
    public void theFirstPlayerStartsTheSecondRoundAfterTheLast()
    {
        IngameGUIMaster gui = Play.scene<IngameGUIMaster>("game", "Ann:3", "Bo:5");
        // At 16 seconds Ann's first jump is over and Bo is up. By 31 seconds both first jumps are
        // done and Ann, the first player, starts round two.
        Program.wait(16);
        Assert.Equal(new[] { "Bo", "1st jump" }, new[] { gui.playerGame.playerName.Text, gui.scoreTopLabel.Text });
        Program.wait(15);
        Assert.Equal(new[] { "Ann", "2nd jump", "121.5m", "118.5p" },
            new[] { gui.playerGame.playerName.Text, gui.scoreTopLabel.Text, gui.playerGame.meter1.Text, gui.playerGame.score1.Text });
        Assert.Equal(3, gui.playerFlag.currentCountry);
    }

    [Fact]
    public void aTapSkipsTheFirstRoundJudgesOnlyAfterOneSecond()
    {
        IngameGUIMaster gui = Play.scene<IngameGUIMaster>("game");
        // A tap at 5.7 s brings up the big super screen. The next tap, half a second later, goes
        // back to the small one for Player 1, the name shown when no player is given.
        Program.wait(5.7f);
        UnityEngine.Input.Tap();
        Program.wait(0.1f);
        Assert.True(JumperInterfaceInterface.ShowBigSuper());
        Program.wait(0.4f);
        UnityEngine.Input.Tap();
        Program.wait(0.1f);
        Assert.True(JumperInterfaceInterface.ShowSmallSuper());
        Assert.Equal("Player 1", gui.playerGame.playerName.Text);
    }
}
