/*
 * Top or bottom placement passed when a banner view is created.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition 
    {
        Top, 
        Bottom 
    };
}
