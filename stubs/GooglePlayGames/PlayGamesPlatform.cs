// Stands in for the Google Play Games platform: a local sign-in with no network that always
// succeeds, and achievement reports that it logs.
using System;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static readonly PlayGamesPlatform s_instance = new PlayGamesPlatform();
        private bool m_isAuthenticated;

        public static PlayGamesPlatform Instance { get { return s_instance; } }

        public void Authenticate(Action<bool> callback)
        {
            m_isAuthenticated = true;
            if (callback != null)
            {
                callback(true);
            }
        }

        public bool IsAuthenticated()
        {
            return m_isAuthenticated;
        }

        /// <summary>
        /// Logs the id and progress while signed in; fails when not signed in.
        /// </summary>
        public void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            if (m_isAuthenticated)
            {
                Debug.Log("PlayGames achievement reported: " + achievementId + " " + progress);
            }
            if (callback != null)
            {
                callback(m_isAuthenticated);
            }
        }
    }
}
