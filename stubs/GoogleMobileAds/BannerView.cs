// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): a banner ad. Show and Hide
// are reported; loading answers on a coming frame.
using System;
using UnityEngine;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        readonly string adUnitId;
        readonly AdSize size;
        readonly AdPosition position;
        bool destroyed;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.size = size;
            this.position = position;
        }

        /// <summary>
        /// This stub ignores the request and draws nothing; the plug-in's banner appears on screen
        /// by itself once it has loaded.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            AdNetwork.Load(
                () =>
                {
                    if (destroyed) return;
                    if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
                },
                args =>
                {
                    if (destroyed) return;
                    if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, args);
                });
        }

        public void Show()
        {
            if (destroyed) return;
            StandIn.Report("[Ads] banner shown (" + size + ", " + position + ", unit '" + adUnitId + "')");
        }

        public void Hide()
        {
            if (destroyed) return;
            StandIn.Report("[Ads] banner hidden");
        }

        public void Destroy()
        {
            destroyed = true;
        }
    }
}
