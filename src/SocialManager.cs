using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Signs the player in to the games service at start and keeps whether that succeeded.
/// </summary>
public class SocialManager : MonoBehaviour
{
    private bool m_isAuthenticated = false;

    public void Authenticate()
    {
        PlayGamesPlatform.Instance.Authenticate(_OnAuthenticated);
    }

    private void _OnAuthenticated(bool success)
    {
        m_isAuthenticated = success;
        Debug.Log(success ? "Signed in to the games service" : "Games service sign-in failed");
    }

    public bool IsAuthenticated
    {
        get
        {
            return m_isAuthenticated;
        }
    }
}
