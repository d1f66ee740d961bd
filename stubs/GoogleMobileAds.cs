/*
 * Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): no ad network is reached. A load
 * with an ad unit id succeeds and one without fails, each reported through the ad's events; a
 * shown interstitial opens and is closed at once. IsShowing tells the host side what is on screen.
 */
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom, Center }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(), MediumRectangle = new AdSize(), IABBanner = new AdSize(), Leaderboard = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public abstract class Ad
    {
        protected readonly string adUnitId;
        protected Ad(string adUnitId) { this.adUnitId = adUnitId; }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public bool Loaded { get; private set; }
        public bool IsShowing { get; protected set; }

        public void LoadAd(AdRequest request)
        {
            Loaded = !string.IsNullOrEmpty(adUnitId);
            if (Loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no ad unit id" });
        }

        public void Destroy() { Loaded = IsShowing = false; }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId) { }

        public void Show() { IsShowing = Loaded; }
        public void Hide() { IsShowing = false; }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }

        public event EventHandler<EventArgs> OnAdOpening, OnAdClosed, OnAdLeavingApplication;

        public bool IsLoaded() { return Loaded; }

        public void Show()
        {
            if (!Loaded) return;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Destroy();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
