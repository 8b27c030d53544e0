/*
 * Checks the edition started with the --domestic option. After 31 seconds of play, the end screen
 * shows the lottery banner and hides the odds panel. Adding --no-banner shows the odds rows
 * instead, and turning many odds on and off swaps between that view and the end screen. The
 * competition list opens in this edition but not in the plain one.
 */
using Xunit;

public class DomesticTests
{
    [Fact]
    public void theEndScreenShowsTheLotteryBanner()
    {
        IngameGUIMaster gui = Play.scene<IngameGUIMaster>("game", "--domestic");
        Program.wait(31);
        Assert.True(gui.lotto.gameObject.active);
        Assert.Equal("Lotto: 12 millioner i potten lørdag", gui.lotto.banner.Text);
        Assert.False(gui.oddsBombe.gameObject.active);
    }

    [Fact]
    public void withoutABannerTheEndScreenShowsTheOddsAndManyOdds()
    {
        IngameGUIMaster gui = Play.scene<IngameGUIMaster>("game", "--domestic", "--no-banner");
        Program.wait(31);
        CalneTiaGameItem[] rows = gui.oddsBombe.rows;
        Assert.False(gui.lotto.gameObject.active);
        Assert.Equal(new[] { "Norge - Sverige", "2.10" }, new[] { rows[0].subtext.Text, rows[0].score.Text });
        Assert.True(rows[0].liveSymbol.active);
        Assert.False(rows[1].liveSymbol.active);
        Assert.False(rows[2].gameObject.active);

        gui.turnOnManyOdds();
        Program.wait(0.1f);
        Assert.True(gui.BrameTec.active);
        Assert.False(gui.endGame.active);
        gui.turnOffManyOdds();
        Program.wait(0.1f);
        Assert.False(gui.BrameTec.active);
        Assert.True(gui.oddsBombe.gameObject.active);
    }

    [Fact]
    public void theCompetitionListIsShownOnlyInTheDomesticEdition()
    {
        HighscoreManager manager = Play.scene<HighscoreManager>("highscores", "--domestic");
        Program.wait(4);
        Assert.True(manager.compoScores.active);
        manager.showCompoScores();
        Program.wait(0.2f);
        Assert.Equal(new[] { "1.", "Kari", "12", "12" }, Play.shownTexts(Play.row(manager, 0)));
        // While the competition list is shown, the switch between score views is hidden.
        Assert.False(manager.scoreSwitch.active);

        // Without --domestic, the same call leaves the manager on the local list.
        manager = Play.scene<HighscoreManager>("highscores");
        Program.wait(4);
        manager.showCompoScores();
        Assert.Equal(HighscoreManager.ScoreState.LOCAL, manager.scoreState);
    }
}
