/*
 * Keeps one interstitial ad loaded. Start makes the first request, and each later
 * RequestInterstitial destroys the current ad before it builds and loads a replacement.
 * IsInterstitialAdReady and ShowInterstitial act on whichever ad was created last.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobInterstitialAd : MonoBehaviour
{
    private InterstitialAd interstitial;

    void Start()
    {
        RequestInterstitial();
    }

    public void RequestInterstitial()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

        // Destroy the previous ad before it is replaced.
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
        }

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);

        // Load an interstitial ad.
        AdRequest request = new AdRequest.Builder().Build();
        this.interstitial.LoadAd(request);
    }

    public bool IsInterstitialAdReady()
    {
        // A request must have run before this, because the field stays null until the first
        // RequestInterstitial.
        return this.interstitial.IsLoaded();
    }

    public void ShowInterstitial()
    {
        this.interstitial.Show();
    }
}
