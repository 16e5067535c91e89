// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): a full-screen ad. Once
// loaded it shows, and closes a moment later.
using System;
using UnityEngine;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        // Seconds the ad stays on screen before it is closed.
        const float ShownSeconds = 0.5f;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        readonly string adUnitId;
        bool loaded;
        bool destroyed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            AdNetwork.Load(
                () =>
                {
                    if (destroyed) return;
                    loaded = true;
                    if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
                },
                args =>
                {
                    if (destroyed) return;
                    if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, args);
                });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        // An ad shows once; a new one is loaded for the next time.
        public void Show()
        {
            if (destroyed || !loaded) return;
            loaded = false;
            StandIn.Report("[Ads] interstitial shown (unit '" + adUnitId + "')");
            StandIn.Later(ShownSeconds, () =>
            {
                StandIn.Report("[Ads] interstitial closed");
                if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
            });
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }
}
