/*
 * Declares an interstitial client contract: create from an ad unit id, load a request, query
 * readiness, show, destroy.
 */
namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    
    internal interface IGoogleMobileAdsInterstitialClient
    {
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    }
}
