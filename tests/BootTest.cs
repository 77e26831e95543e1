/*
 * Starts the game, checks that it waits on the splash scene after 60 frames, then boots on to the
 * title scene with its music and no logged exception.
 */
using UnityEngine;
using Xunit;

public class BootTest : GameTest
{
    [Fact]
    public void BootsThroughTheSplashToTheTitle()
    {
        Frames(60);
        Assert.IsType<SplashScene>(SceneManager.Instance.CurrentScene);

        Boot();

        Assert.IsType<TitleScene>(SceneManager.Instance.CurrentScene);
        Assert.NotNull(EngineHost.FindPath("TitleScreen(Clone)"));
        Assert.DoesNotContain("SplashScreenLandscape", EngineHost.Show());
        Assert.Equal(GameSoundManager.GameSoundName.MainMenu, Main.Instance.SoundManager.CurrentBGM);
        Assert.DoesNotContain("Exception", Log);
    }
}
