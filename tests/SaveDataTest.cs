using System.IO;
using UnityEngine;
using Xunit;

public class SaveDataTest : GameTest
{
    private const string BGM = "HUDManager/Pause(Clone)/bgm/";

    /// <summary>
    /// From the title to the pause menu of a single-player match where player 1 placed one basic
    /// unit.
    /// </summary>
    private void _PauseAMatch()
    {
        ToUnitSelection("SingleButton");
        BuyAndPlaceBasic("BoardManager/Player1Board/A0");
        Tap(SELECT_CONFIRM, 60);
        TapToStart();
        Tap("HUDManager/HUD(Clone)/Right/pausebutton", 30);
    }

    [Fact]
    public void MusicMutedInThePauseMenuStaysMutedInTheNextRun()
    {
        _PauseAMatch();
        Tap(BGM + "circle", 10);
        Restart();
        Boot();

        // The title asks for its music; it does not play.
        Assert.Equal(GameSoundManager.GameSoundName.MainMenu, Main.Instance.SoundManager.CurrentBGM);
        Assert.False(Main.Instance.SoundManager.IsBGMPlaying);
        Assert.False(DataManager.Instance.IsSFXMuted);
        _PauseAMatch();
        Assert.EndsWith("Pause_bgm_off", EngineHost.FindPath(BGM + "icon").GetComponent<SpriteRenderer>().sprite.name);
        // The file holds the record encrypted, not as Write gives it.
        MemoryStream record = new MemoryStream();
        DataManager.Instance.Write(new BinaryWriter(record));
        string file = System.Convert.ToHexString(File.ReadAllBytes(Path.Combine(m_dataPath, "savedata.dat")));
        Assert.DoesNotContain(System.Convert.ToHexString(record.ToArray()), file);
        Assert.DoesNotContain("Exception: System", Log);
    }

    [Fact]
    public void FirstRunWithoutAFileHasNothingMuted()
    {
        Boot();

        Assert.False(File.Exists(Path.Combine(m_dataPath, "savedata.dat")));
        Assert.False(DataManager.Instance.IsBGMMuted || DataManager.Instance.IsSFXMuted);
        Assert.True(Main.Instance.SoundManager.IsBGMPlaying && Main.Instance.SoundManager.ToggleSounds);
    }
}
