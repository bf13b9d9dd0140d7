// Stand-in for the ad SDK (GoogleMobileAds.Api): no network and no real ads. A banner is shown or hidden
// and prints each change; an interstitial loads a blank ad at once, is used up when shown and stays on
// screen until Close.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        public bool IsShown { get; private set; }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        /// <summary>A loaded banner shows at once.</summary>
        public void LoadAd(AdRequest request) { Show(); }

        public void Show()
        {
            if (!IsShown) Console.WriteLine("banner shown");
            IsShown = true;
        }

        public void Hide()
        {
            if (IsShown) Console.WriteLine("banner hidden");
            IsShown = false;
        }
    }

    public class InterstitialAd
    {
        bool loaded;
        static InterstitialAd onScreen;

        public event EventHandler<EventArgs> AdClosed;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { loaded = true; }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            onScreen = this;
            Console.WriteLine("interstitial shown");
        }

        /// <summary>The player closes the interstitial on screen, if there is one.</summary>
        public static void Close()
        {
            InterstitialAd ad = onScreen;
            onScreen = null;
            ad?.AdClosed?.Invoke(ad, EventArgs.Empty);
        }
    }
}
