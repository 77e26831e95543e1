using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Shows an interstitial before a rematch, restart or exit, and hides the banner when the HUD
/// goes. Ads go through the Chartboost SDK.
/// </summary>
public class AdManager : MonoBehaviour
{
    private static AdManager s_instance = null;
    public static AdManager Instance
    {
        get
        {
            return s_instance;
        }
    }

    private void Awake()
    {
        s_instance = this;
    }

    private void OnDestroy()
    {
        s_instance = null;
    }

    /// <summary>
    /// Caches the first interstitial so it is ready when asked for.
    /// </summary>
    public void Initialize()
    {
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    /// <summary>
    /// Shows an interstitial and caches the next one.
    /// </summary>
    public void GenerateAd()
    {
        Chartboost.showInterstitial(CBLocation.Default);
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    public void HideAd()
    {
        Chartboost.hideBanner();
    }
}
