using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class Admob : MonoBehaviour
{
    public static Admob instance;

    public BannerView bannerView;
    public InterstitialAd interstitial;
    private AdRequest request;
    private AdRequest requestFull;

    /// <summary>
    /// At most one interstitial per 90 seconds; the countdown starts full, so none can show in the
    /// first 90 seconds.
    /// </summary>
    private float intervalTime = 90f;
    private float curIntervalTime = 90f;
    // Use this for initialization
    void Awake()
    {
        // Same keep-first singleton as GameControl, so ads are created only once.
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;

            bannerView = new BannerView("ca-app-pub-0000000000000000/BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Bottom);
            request = new AdRequest.Builder().Build();
            bannerView.LoadAd(request);
            // The banner loads hidden; AdmobOnEnable shows it.
            bannerView.Hide();

            interstitial = new InterstitialAd("ca-app-pub-0000000000000000/INTERSTITIAL_AD_UNIT_ID");
            requestFull = new AdRequest.Builder().Build();
            interstitial.LoadAd(requestFull);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
    }


    void Update()
    {
        // Stops once at or below zero, so the value never runs far negative.
        if (curIntervalTime > 0) curIntervalTime -= Time.deltaTime;
    }

    void ResetTimer()
    {
        curIntervalTime = intervalTime;
    }

    public bool ShowInterstitial()
    {
        // Returns false if the cooldown hasn't elapsed or no ad is loaded; the timer restarts only
        // when an ad is shown, and the next ad is requested at once.
        if (curIntervalTime <= 0 && instance.interstitial.IsLoaded())
        {
            instance.interstitial.Show();
            instance.interstitial.LoadAd(requestFull);
            ResetTimer();
            return true;
        }
        else
        {
            return false;
        }
    }
}
