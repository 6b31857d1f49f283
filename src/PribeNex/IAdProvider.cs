/*
 * One ad network as AdsManager sees it: which provider it is, whether a rewarded video or an
 * interstitial is ready, and showing one. The callback reports whether the ad was shown through.
 */
using System;

namespace PribeNex
{
    public interface IAdProvider
    {
        MT_AdProvider Provider();

        bool HasRewardedVdo();

        void ShowRewardedVideo(Action<bool> callback);

        bool HasInterstitial();

        void ShowInterstitial(Action<bool> callback);
    }
}
