using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Signs the player in to the games service at start.
/// </summary>
public class SocialManager : MonoBehaviour
{
    public void Authenticate()
    {
        PlayGamesPlatform.Instance.Authenticate(_OnAuthenticated);
    }

    private void _OnAuthenticated(bool success)
    {
        Debug.Log(success ? "Signed in to the games service" : "Games service sign-in failed");
    }

    public bool IsAuthenticated
    {
        get
        {
            return PlayGamesPlatform.Instance.IsAuthenticated();
        }
    }
}
