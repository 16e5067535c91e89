// A helper the Google Mobile Ads stand-ins share (not a part of the plug-in; it sits in the
// namespace GoogleMobileAds.Common that the game imports): the ad network's answer to a load.
using System;
using UnityEngine;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal static class AdNetwork
    {
        // Seconds the ad network takes to answer a load.
        public const float AnswerSeconds = 0.1f;

        // Loads on a coming frame: loaded when online, failed with a message when offline.
        public static void Load(Action loaded, Action<AdFailedToLoadEventArgs> failed)
        {
            StandIn.Later(AnswerSeconds, () =>
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    failed(new AdFailedToLoadEventArgs { Message = "Network Error" });
                }
                else
                {
                    loaded();
                }
            });
        }
    }
}
