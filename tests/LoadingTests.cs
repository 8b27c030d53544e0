/*
 * Checks the loading scene over time. The animation fades in with its messages and wakes the game
 * scene before fading out, and the spinner turns on the fixed step. The next level is asked for
 * only once the panel's transition is over, while the music fades. The pixel hack moves its object
 * only on a screen other than the default 960 by 640.
 */
using UnityEngine;
using Xunit;

public class LoadingTests
{
    [Fact]
    public void theLoadingScreenFadesInWakesTheGameAndFadesOut()
    {
        LoadingScreen screen = Play.scene<LoadingScreen>("loading");
        screen.showEachMessageSeconds = 0.5f;
        Program.wait(1);
        Assert.Equal(0.5f, screen.anim.color.a, 0.02f);
        Assert.Equal("Checking the wind", screen.funnyMessage.Text);
        Assert.False(screen.theGameScene.active);
        Program.wait(1.1f);
        Assert.True(screen.theGameScene.active);
        Assert.False(screen.anim.gameObject.active);
        Program.wait(1);
        Assert.Equal(0.5f, screen.black.color.a, 0.05f);
        Program.wait(1.1f);
        Assert.False(screen.theLoadScene.active);
    }

    [Fact]
    public void theSpinnerTurnsOnTheFixedStep()
    {
        Play.scene<LoadingScreen>("loading");
        Program.wait(1);
        Assert.Equal(-90, Play.find<LoadingAnimScript>("loadingAnim").loadingSprite.transform.eulerAngles.z, 0.01f);
    }

    [Fact]
    public void theSceneChangesOnceThePanelsTransitionIsOverWithTheMusicFading()
    {
        Play.scene<LoadingScreen>("loading");
        LoadSceneAfterFade panel = Play.find<LoadSceneAfterFade>("panel");
        AudioSource music = Play.find<JukeboxScript>("jukebox").music;
        Program.wait(2.9f);
        // At 2.9 s no level has been asked for and the panel's text is still hidden; 0.2 s later
        // both have changed.
        Assert.Null(Application.loadedLevelName);
        Assert.False(panel.textRenderer.enabled);
        Program.wait(0.2f);
        Assert.Equal("game", Application.loadedLevelName);
        Assert.True(panel.textRenderer.enabled);
        Program.wait(3.5f);
        Assert.Equal(0.5f, music.volume, 0.02f);
    }

    [Fact]
    public void pixelHackMovesItsObjectOnlyOnANarrowerScreen()
    {
        Play.scene<LoadingScreen>("loading", "--screen", "1024x768");
        Program.wait(0.1f);
        Assert.Equal(3.333f, Play.find<PixelHack>("pixelHack").transform.position.x, 0.01f);
        // Play.scene restores the 960 by 640 screen, so here the same object stays at x 0.
        Play.scene<LoadingScreen>("loading");
        Program.wait(0.1f);
        Assert.Equal(0, Play.find<PixelHack>("pixelHack").transform.position.x);
    }
}
