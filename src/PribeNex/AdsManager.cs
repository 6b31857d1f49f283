/*
 * Chooses among the attached ad providers and shows interstitials or rewarded videos through them.
 * Awake reads the IAdProvider component from each configured GameObject into two ordered lists,
 * and each show call uses the first provider in list order that reports a ready ad. When
 * addBalancer is set, the provider just used moves to the end of its list, rotating providers.
 * TryToShowInterstitial adds run counting stored in PlayerPrefs and a waiting popup around the
 * interstitial.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PribeNex
{
    public class AdsManager : MSingleton<AdsManager>
    {
        public List<GameObject> rawProviders = new List<GameObject>();

        /// <summary>
        /// Separate lists, so the rewarded and interstitial rotation orders change independently.
        /// </summary>
        private readonly List<IAdProvider> _providersInterstitial = new List<IAdProvider>();
        private readonly List<IAdProvider> _providersRewardedVdo = new List<IAdProvider>();
        public bool addBalancer;

        private Action _destroyWaitingScreen;

        public override void Awake()
        {
            base.Awake();
            rawProviders.ForEach(o =>
            {
                var provider = o.GetComponent<IAdProvider>();
                _providersRewardedVdo.Add(provider);
                _providersInterstitial.Add(provider);
            });
        }


        public bool HasRewardedVideo(MT_AdProvider provider)
        {
            // SingleOrDefault throws if two providers return the same MT_AdProvider, so each
            // provider type may appear only once.
            var providerObj = _providersRewardedVdo.SingleOrDefault(o => o.Provider() == provider);
            if (providerObj is null)
                return false;

            return providerObj.HasRewardedVdo();
        }

        public bool HasRewardedVideo()
        {
            // Any stops at the first ready provider, so later providers are not checked.
            return _providersRewardedVdo.Any(provider => provider.HasRewardedVdo());
        }

        public void ShowRewardedVideo(Action<bool> callback, MT_AdProvider provider)
        {
            StopCoroutine("RewardedVideoCooldown");
            var providerObj = _providersRewardedVdo.SingleOrDefault(o => o.Provider() == provider);
            if (providerObj != null && providerObj.HasRewardedVdo())
            {
                providerObj.ShowRewardedVideo(callback);
                SetProviderPriority_RewardedVdo(providerObj);
            }
            else
            {
                callback(false);
            }
        }

        public void ShowRewardedVideo(Action<bool> callback)
        {
            foreach (var provider in _providersRewardedVdo)
                if (provider.HasRewardedVdo())
                {
                    provider.ShowRewardedVideo(callback);
                    SetProviderPriority_RewardedVdo(provider);
                    return;
                }

            callback(false);
        }

        private void SetProviderPriority_RewardedVdo(IAdProvider recentPlayedProvider)
        {
            if (!addBalancer)
                return;

            // Moving the played provider to the end gives round-robin order: [A, B, C] after A
            // plays becomes [B, C, A].
            _providersRewardedVdo.Remove(recentPlayedProvider);
            _providersRewardedVdo.Add(recentPlayedProvider);
        }

        public bool TryToShowInterstitial(string waitingScreenText)
        {
            // Both counters rise by one per call and both reset to 0 after an ad, so the
            // free-sessions threshold applies again after every ad: with thresholds of 5 and 3,
            // calls one to four show nothing and the fifth shows an ad, then the cycle repeats.
            var localRuns = PlayerPrefs.GetInt("localRuns");
            var totalRuns = PlayerPrefs.GetInt("totalRuns");

            totalRuns++;
            localRuns++;

            // Closes a waiting popup left from an earlier ad before a new one may be created.
            _destroyWaitingScreen?.Invoke();

            var shown = false;
            if (totalRuns >= MT_Settings.ADS_NUMBER_OF_FREE_SESSIONS && localRuns >= MT_Settings.ADS_SHOW_EVERY_X_RUN && HasInterstitial())
            {
                shown = true;
                totalRuns = 0;
                localRuns = 0;
                _destroyWaitingScreen = PopupManager.Instance.CreateWaitingPopup(waitingScreenText, true);
                ShowInterstitial(OnAdDone);
            }

            PlayerPrefs.SetInt("localRuns", localRuns);
            PlayerPrefs.SetInt("totalRuns", totalRuns);

            return shown;
        }

        private void OnAdDone(bool success)
        {
            _destroyWaitingScreen?.Invoke();
        }


        private bool HasInterstitial()
        {
            return _providersInterstitial.Any(p => p.HasInterstitial());
        }

        private void ShowInterstitial(Action<bool> callback)
        {
            foreach (var provider in _providersInterstitial)
                if (provider.HasInterstitial())
                {
                    provider.ShowInterstitial(callback);
                    SetProviderPriority_Interstitial(provider);
                    return;
                }

            callback(false);
        }

        private void SetProviderPriority_Interstitial(IAdProvider recentPlayedProvider)
        {
            if (!addBalancer)
                return;

            _providersInterstitial.Remove(recentPlayedProvider);
            _providersInterstitial.Add(recentPlayedProvider);
        }
    }
}
