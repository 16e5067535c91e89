// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): an ad request and its
// builder, the banner size and position, and the reward a video gives.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner");

        readonly string name;

        AdSize(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public enum AdPosition
    {
        Top
    }

    public class Reward : EventArgs
    {
    }
}
