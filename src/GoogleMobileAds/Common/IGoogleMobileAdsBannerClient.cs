/*
 * Declares what a banner client must supply: creating a view from an ad unit id, size and
 * position, then loading a request into it, and showing, hiding or destroying it.
 */
namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    
    // Represents the client for a DFP banner view.
    internal interface IGoogleMobileAdsBannerClient
    {
        void CreateBannerView(
            string adUnitId,
            AdSize adSize,
            AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
