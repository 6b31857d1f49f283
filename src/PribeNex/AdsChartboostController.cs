/*
 * Wraps the Chartboost SDK as one IAdProvider for interstitials and rewarded videos at the default
 * location. OnEnable subscribes to the SDK's static events and asks for both ad kinds to be
 * cached, and OnDisable removes the same handlers. A Show call stores the caller's callback in a
 * field, pauses audio and shows the cached ad, or reports false at once when none is cached. The
 * SDK events then lead into OnInterstitialClosed or OnRewardedVideoClosed, which refresh the mute
 * state, request the next ad, invoke the stored callback and clear it.
 */
using System;
using ChartboostSDK;
using UnityEngine;

namespace PribeNex
{
    public class AdsChartboostController : MonoBehaviour, IAdProvider
    {
        /// <summary>
        /// Pending callbacks, one per ad kind; a later Show call replaces any callback still
        /// waiting.
        /// </summary>
        private Action<bool> _onInterstitialClosed;
        private Action<bool> _onRewardedVideoClosed;

        public MT_AdProvider Provider()
        {
            return MT_AdProvider.Chartboost;
        }

        private void OnEnable()
        {
            Chartboost.didInitialize += DidChartboostInitialize;
            Chartboost.didCompleteRewardedVideo += DidCompleteRewardedVideo;
            Chartboost.didDismissRewardedVideo += DidDismissRewardedVideo;
            Chartboost.didFailToLoadRewardedVideo += DidFailToLoadRewardedVideo;
            Chartboost.didCloseRewardedVideo += DidCloseRewardedVideo;

            Chartboost.didCloseInterstitial += DidCloseInterstitial;
            Chartboost.didDismissInterstitial += DidDismissInterstitial;
            Chartboost.didFailToLoadInterstitial += DidFailToLoadInterstitial;

            // Requests ads straight away; DidChartboostInitialize repeats the requests once the
            // SDK reports it is ready.
            Chartboost.cacheRewardedVideo(CBLocation.Default);
            Chartboost.cacheInterstitial(CBLocation.Default);
            Chartboost.setAutoCacheAds(true);
        }

        private void Start()
        {
            Chartboost.setAutoCacheAds(true);
        }

        private void DidChartboostInitialize(bool initialized)
        {
            if (initialized)
            {
                Chartboost.setAutoCacheAds(true);
                Chartboost.cacheRewardedVideo(CBLocation.Default);
                Chartboost.cacheInterstitial(CBLocation.Default);
            }
        }


        // METHODS FOR INTERSTIALS
        public bool HasInterstitial()
        {
            // Returns false before the SDK is initialized; when no interstitial is cached it
            // requests one, so a later check can succeed.
            if (!Chartboost.isInitialized())
                return false;
            if (Chartboost.hasInterstitial(CBLocation.Default))
                return true;

            Chartboost.cacheInterstitial(CBLocation.Default);
            return false;
        }

        public void ShowInterstitial(Action<bool> onInterstitialClosed)
        {
            // Audio is paused before showing; RefreshMuteStatusAfterAds is called in
            // OnInterstitialClosed on every outcome, including the no-ad branch below.
            AudioListener.pause = true;
            _onInterstitialClosed = onInterstitialClosed;
            if (Chartboost.hasInterstitial(CBLocation.Default))
                Chartboost.showInterstitial(CBLocation.Default);
            else
                OnInterstitialClosed(false);
        }

        private void DidCloseInterstitial(CBLocation location)
        {
            OnInterstitialClosed(true);
        }

        private void DidDismissInterstitial(CBLocation location)
        {
            OnInterstitialClosed(true);
        }

        private void DidFailToLoadInterstitial(CBLocation location, CBImpressionError error)
        {
            OnInterstitialClosed(false);
        }

        /// <summary>
        /// Close and dismiss both end here with true; clearing the field after invoking means a
        /// second event for the same ad finds null and calls nothing. A new interstitial is cached
        /// only on success.
        /// </summary>
        private void OnInterstitialClosed(bool succes)
        {
            SoundManager.Instance.RefreshMuteStatusAfterAds();
            if (succes)
                Chartboost.cacheInterstitial(CBLocation.Default);
            _onInterstitialClosed?.Invoke(succes);
            _onInterstitialClosed = null;
        }


        //METHODS FOR REWARDED_VDS
        public bool HasRewardedVdo()
        {
            // Unlike HasInterstitial, this also requests a rewarded video when the SDK is not
            // initialized.
            if (Chartboost.isInitialized() && Chartboost.hasRewardedVideo(CBLocation.Default))
                return true;

            Chartboost.cacheRewardedVideo(CBLocation.Default);
            return false;
        }

        public void ShowRewardedVideo(Action<bool> callback)
        {
            Debug.LogError("AD SHOW = Chartboost");
            AudioListener.pause = true;
            _onRewardedVideoClosed = callback;
            if (Chartboost.hasRewardedVideo(CBLocation.Default))
                Chartboost.showRewardedVideo(CBLocation.Default);
            else
                OnRewardedVideoClosed(false);
        }

        /// <summary>
        /// Closing is only logged; the callback is settled by the complete, dismiss or fail events.
        /// </summary>
        private void DidCloseRewardedVideo(CBLocation location)
        {
            Debug.LogError("DidCloseRewardedVideo");
        }

        private void DidFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
        {
            Debug.LogError("DidFailToLoadRewardedVideo " + error);
            OnRewardedVideoClosed(false);
        }

        /// <summary>
        /// Completion is the only event that reports success; the reward amount is not used.
        /// </summary>
        private void DidCompleteRewardedVideo(CBLocation location, int reward)
        {
            Debug.LogError("DidCompleteRewardedVideo");
            OnRewardedVideoClosed(true);
        }

        private void DidDismissRewardedVideo(CBLocation location)
        {
            Debug.LogError("DidDismissRewardedVideo");
            OnRewardedVideoClosed(false);
        }

        private void OnRewardedVideoClosed(bool succes)
        {
            SoundManager.Instance.RefreshMuteStatusAfterAds();
            // A new rewarded video is requested after every outcome, failure included.
            Chartboost.cacheRewardedVideo(CBLocation.Default);
            _onRewardedVideoClosed?.Invoke(succes);
            _onRewardedVideoClosed = null;
        }


        private void OnDisable()
        {
            Chartboost.didCompleteRewardedVideo -= DidCompleteRewardedVideo;
            Chartboost.didDismissRewardedVideo -= DidDismissRewardedVideo;
            Chartboost.didFailToLoadRewardedVideo -= DidFailToLoadRewardedVideo;
            Chartboost.didCloseRewardedVideo -= DidCloseRewardedVideo;
            Chartboost.didInitialize -= DidChartboostInitialize;
            Chartboost.didCloseInterstitial -= DidCloseInterstitial;
            Chartboost.didDismissInterstitial -= DidDismissInterstitial;
            Chartboost.didFailToLoadInterstitial -= DidFailToLoadInterstitial;
        }
    }
}
