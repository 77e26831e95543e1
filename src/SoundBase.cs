using UnityEngine;

/// <summary>
/// The object GameSoundManager places its playing sound objects under.
/// </summary>
public class SoundBase : MonoBehaviour
{
}
