// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): the one reward video. A shown
// video starts, and when watched to its end gives the reward and closes.
using System;
using UnityEngine;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        // Seconds a video plays to its end, and before a video closed early is closed.
        const float VideoSeconds = 1f;
        const float EarlySeconds = 0.3f;

        // For tests only: the next video shown is closed before its end, without a reward.
        public static bool CloseNextEarly;

        static RewardBasedVideoAd instance = new RewardBasedVideoAd();

        // A new device: no video loaded, nobody listening.
        internal static void Reset()
        {
            instance = new RewardBasedVideoAd();
            CloseNextEarly = false;
        }

        public static RewardBasedVideoAd Instance
        {
            get { return instance; }
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        bool loaded;

        RewardBasedVideoAd()
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            AdNetwork.Load(
                () =>
                {
                    loaded = true;
                    if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
                },
                args =>
                {
                    if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, args);
                });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        // A video plays once; a new one is loaded for the next time.
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            bool early = CloseNextEarly;
            CloseNextEarly = false;

            StandIn.Report("[Ads] reward video shown");
            StandIn.Later(0f, () =>
            {
                if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
            });
            StandIn.Later(early ? EarlySeconds : VideoSeconds, () =>
            {
                if (early)
                {
                    StandIn.Report("[Ads] reward video closed early, no reward");
                }
                else
                {
                    StandIn.Report("[Ads] reward video watched, reward given");
                    if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
                    StandIn.Report("[Ads] reward video closed");
                }
                if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
            });
        }
    }
}
