using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the game's music and sound effects. There are no audio assets here, so nothing is heard,
/// but the state is real: the current music, whether it plays, the mute switches, and one
/// InGameSoundObject per effect that lives until its delay and (blank) clip have run.
/// </summary>
public class GameSoundManager
{
    public enum GameSoundName
    {
        ButtonClick,
        ButtonClickDisabled,
        CellDeath,
        CellFound,
        CellHit,
        CellMiss,
        MainMenu,
        Victory,
    }

    private bool m_isInitialized = false;
    private bool m_isBGMOn = true;
    private bool m_isSoundOn = true;
    // The music asked for by PlayBGM and not stopped since; it plays while music is on.
    private bool m_isBGMRequested = false;
    private GameSoundName m_currentBGM;
    private List<InGameSoundObject> m_sounds = new List<InGameSoundObject>();

    /// <summary>
    /// Starts with the mute settings DataManager has loaded.
    /// </summary>
    public void Initialize()
    {
        if (DataManager.Instance != null)
        {
            m_isBGMOn = !DataManager.Instance.IsBGMMuted;
            m_isSoundOn = !DataManager.Instance.IsSFXMuted;
        }
        m_isInitialized = true;
    }

    public bool IsInitialized
    {
        get { return m_isInitialized; }
    }

    public InGameSoundObject PlaySoundOnce(GameSoundName name)
    {
        return PlaySoundOnce(name, 0f);
    }

    /// <summary>
    /// Returns null while sound effects are off. The object is destroyed once the delay has passed
    /// and the clip has ended, so a held reference then compares equal to null.
    /// </summary>
    public InGameSoundObject PlaySoundOnce(GameSoundName name, float delay)
    {
        if (!m_isSoundOn)
        {
            return null;
        }

        GameObject soundObj = new GameObject(name.ToString());
        if (Main.Instance != null && Main.Instance.SoundBase != null)
        {
            soundObj.transform.parent = Main.Instance.SoundBase.transform;
        }
        InGameSoundObject sound = soundObj.AddComponent<InGameSoundObject>();
        sound.Play(delay);

        m_sounds.RemoveAll(s => s == null);
        m_sounds.Add(sound);
        return sound;
    }

    /// <summary>
    /// The music is remembered while music is off, and starts when it is turned back on. Clips are
    /// blank, so music that does not loop has ended at once.
    /// </summary>
    public void PlayBGM(GameSoundName name, float delay, bool loop)
    {
        m_currentBGM = name;
        m_isBGMRequested = loop;
    }

    public void StopBGM()
    {
        m_isBGMRequested = false;
    }

    /// <summary>
    /// Stops every sound effect still playing; the music is left to StopBGM.
    /// </summary>
    public void ClearAllSounds()
    {
        foreach (InGameSoundObject sound in m_sounds)
        {
            if (sound != null)
            {
                Object.Destroy(sound.gameObject);
            }
        }
        m_sounds.Clear();
    }

    public void ToggleSound(bool on)
    {
        m_isSoundOn = on;
        if (!on)
        {
            ClearAllSounds();
        }
    }

    public void ToggleBGMOnOff(bool on)
    {
        m_isBGMOn = on;
    }

    /// <summary>
    /// Whether sound effects are on.
    /// </summary>
    public bool ToggleSounds
    {
        get { return m_isSoundOn; }
    }

    public bool IsBGMPlaying
    {
        get { return m_isBGMRequested && m_isBGMOn; }
    }

    public GameSoundManager.GameSoundName CurrentBGM
    {
        get { return m_currentBGM; }
    }
}
