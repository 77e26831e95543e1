using UnityEngine;

/// <summary>
/// One sound effect being played. Clips are blank here, so it ends as soon as its delay has
/// passed; its object is then destroyed and references to it compare equal to null.
/// </summary>
public class InGameSoundObject : MonoBehaviour
{
    private float m_delay;

    public void Play(float delay)
    {
        m_delay = delay;
    }

    private void Update()
    {
        m_delay -= Time.deltaTime;
        if (m_delay <= 0f)
        {
            Destroy(gameObject);
        }
    }
}
