// Stand-in for the Chartboost SDK (ChartboostSDK): a service that is initialized from the start
// and always has an ad cached. Showing an ad prints "[ad] chartboost interstitial|rewarded
// <location>" and raises the events of an ad watched to the end.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        private readonly string _name;

        private CBLocation(string name)
        {
            _name = name;
        }

        public override string ToString()
        {
            return _name;
        }
    }

    public enum CBImpressionError
    {
        Internal,
        InternetUnavailable,
        NetworkFailure,
        NoAdFound,
        SessionNotStarted
    }

    public static class Chartboost
    {
        // Reward given for one rewarded video watched to the end.
        private const int Reward = 1;

        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;
        public static event Action<CBLocation> didCloseInterstitial;

        // Never raised here: the service starts initialized, every ad loads, and a shown ad is
        // watched to the end rather than dismissed.
#pragma warning disable 0067
        public static event Action<bool> didInitialize;
        public static event Action<CBLocation> didDismissRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didDismissInterstitial;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
#pragma warning restore 0067

        public static bool isInitialized()
        {
            return true;
        }

        // Ads are always cached, so caching requests have nothing to do.
        public static void setAutoCacheAds(bool autoCacheAds)
        {
        }

        public static void cacheInterstitial(CBLocation location)
        {
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return true;
        }

        public static bool hasRewardedVideo(CBLocation location)
        {
            return true;
        }

        public static void showInterstitial(CBLocation location)
        {
            Engine.Print("[ad] chartboost interstitial " + location);
            if (didCloseInterstitial != null)
                didCloseInterstitial(location);
        }

        public static void showRewardedVideo(CBLocation location)
        {
            Engine.Print("[ad] chartboost rewarded " + location);
            if (didCompleteRewardedVideo != null)
                didCompleteRewardedVideo(location, Reward);
            if (didCloseRewardedVideo != null)
                didCloseRewardedVideo(location);
        }
    }
}
