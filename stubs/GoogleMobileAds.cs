// Stand-in for the Google Mobile Ads SDK: an ad service that is not rebuilt. A load succeeds at
// once, offline; an interstitial counts its shows for the host to read. The mediation clients are
// empty singletons.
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
        private bool loaded;
        /// <summary>How often it was shown, for the host to read.</summary>
        public int timesShown { get; private set; }
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            timesShown++;
        }

        public void Destroy() => loaded = false;
    }

    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class BannerView
    {
        /// <summary>Whether it is on screen, for the host to read.</summary>
        public bool shown { get; private set; }
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void LoadAd(AdRequest request) { }
        public void Show() => shown = true;
        public void Hide() => shown = false;
    }
}

namespace GoogleMobileAds.Common.Mediation.AppLovin { public interface IAppLovinClient { } }
namespace GoogleMobileAds.Common.Mediation.InMobi { public interface IInMobiClient { } }
namespace GoogleMobileAds.Common.Mediation.UnityAds { public interface IUnityAdsClient { } }

namespace GoogleMobileAds.Android.Mediation.AppLovin
{
    public class AppLovinClient : Common.Mediation.AppLovin.IAppLovinClient
    {
        public static AppLovinClient Instance { get; } = new AppLovinClient();
    }
}

namespace GoogleMobileAds.Android.Mediation.InMobi
{
    public class InMobiClient : Common.Mediation.InMobi.IInMobiClient
    {
        public static InMobiClient Instance { get; } = new InMobiClient();
    }
}

namespace GoogleMobileAds.Android.Mediation.UnityAds
{
    public class UnityAdsClient : Common.Mediation.UnityAds.IUnityAdsClient
    {
        public static UnityAdsClient Instance { get; } = new UnityAdsClient();
    }
}
