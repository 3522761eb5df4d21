// Stand-in for the Google Mobile Ads (Admob) plug-in: a load fills at once and raises AdLoaded,
// an interstitial's Show raises AdOpened, and the host may close it (Close raises AdClosed).
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
        public static readonly AdSize Leaderboard = new AdSize();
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
        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosed;
        public event EventHandler<EventArgs> AdLeftApplication;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public bool IsVisible { get; private set; }

        /// <summary>
        /// Raises AdLoaded at once and never raises AdFailedToLoad, where the real plug-in loads
        /// over the network and reports the result later.
        /// </summary>
        public void LoadAd(AdRequest request) { if (AdLoaded != null) AdLoaded(this, EventArgs.Empty); }
        public void Show() { IsVisible = true; }
        public void Hide() { IsVisible = false; }
    }

    public class InterstitialAd
    {
        /// <summary>
        /// Shown has no counterpart in the plug-in: it lists the interstitials opened and not yet
        /// closed.
        /// </summary>
        public static readonly List<InterstitialAd> Shown = new List<InterstitialAd>();

        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosed;
        public event EventHandler<EventArgs> AdLeftApplication;

        bool m_loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            m_loaded = true;
            if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return m_loaded; }

        public void Show()
        {
            m_loaded = false;
            Shown.Add(this);
            if (AdOpened != null) AdOpened(this, EventArgs.Empty);
        }

        // The player closes the ad (the host's part).
        public void Close()
        {
            Shown.Remove(this);
            if (AdClosed != null) AdClosed(this, EventArgs.Empty);
        }

        public void Destroy() { }
    }
}
