/*
 * Stand-in for the Google Mobile Ads service (GoogleMobileAds.Api): not rebuilt and with no
 * network. Ads load at once, and showing or hiding one prints an [ads] line, so a run shows when
 * an ad would appear.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
    public class AdRequest {
        public class Builder {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { TopRight }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class InterstitialAd {
        bool loaded;

        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { loaded = true; Engine.Print("[ads] interstitial requested"); }
        public bool IsLoaded() { return loaded; }
        public void Show() { Engine.Print("[ads] interstitial shown"); }
    }

    public class BannerView {
        public event EventHandler<EventArgs> AdLoaded;
#pragma warning disable 67 // the stand-in never fails to load
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
#pragma warning restore 67

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) {
            if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
            Show();
        }

        public void Show() { Engine.Print("[ads] banner shown"); }
        public void Hide() { Engine.Print("[ads] banner hidden"); }
    }
}
