using UnityEngine;

/// <summary>
/// Resets the sound effects: Main calls Reset when it creates this manager.
/// </summary>
public class SFXManager : MonoBehaviour
{
    /// <summary>
    /// Stops every sound effect still playing.
    /// </summary>
    public void Reset()
    {
        if (Main.Instance != null && Main.Instance.SoundManager != null)
        {
            Main.Instance.SoundManager.ClearAllSounds();
        }
    }
}
