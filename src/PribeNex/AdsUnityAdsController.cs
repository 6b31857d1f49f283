/*
 * Implements IAdProvider with Unity Ads, using the "rewardedVideo" placement for rewarded videos
 * and the default placement for interstitials; results arrive through ShowOptions.resultCallback
 * and are passed to the stored callback.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace PribeNex
{
    public class AdsUnityAdsController : MonoBehaviour, IAdProvider
    {
        private Action<bool> _onRewardedVideoClosed;
        private Action<bool> _onInterstitialClosed;

        public MT_AdProvider Provider()
        {
            return MT_AdProvider.UnityAds;
        }

        public bool HasRewardedVdo()
        {
            return Advertisement.IsReady("rewardedVideo");
        }

        public void ShowRewardedVideo(Action<bool> callback)
        {
            _onRewardedVideoClosed = callback;
            if (Advertisement.IsReady("rewardedVideo"))
            {
                var options = new ShowOptions {resultCallback = HandleShowResult};
                Advertisement.Show("rewardedVideo", options);
            }
        }

        private void HandleShowResult(ShowResult result)
        {
            var success = false;
            // Only a finished view counts as success, so skipped or failed rewarded videos report
            // false.
            if (result == ShowResult.Finished) success = true;

            _onRewardedVideoClosed(success);
        }

        public bool HasInterstitial()
        {
            return Advertisement.IsReady();
        }

        public void ShowInterstitial(Action<bool> callback)
        {
            if (HasInterstitial())
            {
                // The callback is stored only when an ad will show; otherwise it is called with
                // false at once.
                _onInterstitialClosed = callback;
                var options = new ShowOptions {resultCallback = HandleInterstitialResult};
                Advertisement.Show(options);
            }
            else
            {
                callback(false);
            }
        }

        private void HandleInterstitialResult(ShowResult result)
        {
            var success = false;
            // Unlike rewarded videos, a skipped interstitial counts as success; the field is
            // cleared so a callback runs only once.
            if (result == ShowResult.Finished || result == ShowResult.Skipped) success = true;

            _onInterstitialClosed?.Invoke(success);
            _onInterstitialClosed = null;
        }
    }
}
