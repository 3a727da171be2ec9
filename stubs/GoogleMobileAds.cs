// Stand-in for the Google Mobile Ads SDK's interstitial ads: nothing is fetched; a loaded ad is
// ready until it is shown, and showing prints it.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Console.WriteLine("Interstitial ad loaded: " + adUnitId);
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            Console.WriteLine("Interstitial ad shown: " + adUnitId);
        }

        public void Destroy()
        {
            loaded = false;
            Console.WriteLine("Interstitial ad destroyed: " + adUnitId);
        }
    }
}
