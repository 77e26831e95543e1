// Stands in for the Chartboost ad SDK: shows nothing and writes to the log what it was asked for.
// It never grants a purchase or a reward.
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        private readonly string m_name;

        private CBLocation(string name)
        {
            m_name = name;
        }

        public override string ToString()
        {
            return m_name;
        }
    }

    public static class Chartboost
    {
        public static void cacheInterstitial(CBLocation location)
        {
            Debug.Log("Chartboost: cache interstitial at " + location);
        }

        public static void showInterstitial(CBLocation location)
        {
            Debug.Log("Chartboost: show interstitial at " + location);
        }

        public static void hideBanner()
        {
            Debug.Log("Chartboost: hide banner");
        }
    }
}
