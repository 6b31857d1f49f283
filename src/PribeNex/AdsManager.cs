using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PribeNex
{
    public class AdsManager : MSingleton<AdsManager>
    {
        public List<GameObject> rawProviders = new List<GameObject>();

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
            var providerObj = _providersRewardedVdo.SingleOrDefault(o => o.Provider() == provider);
            if (providerObj is null)
                return false;

            return providerObj.HasRewardedVdo();
        }

        public bool HasRewardedVideo()
        {
            return _providersRewardedVdo.Any(provider => provider.HasRewardedVdo() == true);
        }

        public void ShowRewardedVideo(Action<bool> callback, MT_AdProvider provider)
        {
            StopCoroutine("RewardedVideoCooldown");
            var providerObj = _providersRewardedVdo.SingleOrDefault(o => o.Provider() == provider);
            if (providerObj != null && providerObj.HasRewardedVdo())
            {
                providerObj.ShowRewardedVideo(callback);
                SetProviderPriority_RewardedVdo();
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
                    SetProviderPriority_RewardedVdo();
                    return;
                }

            callback(false);
        }

        private void SetProviderPriority_RewardedVdo()
        {
            if (!addBalancer)
                return;

            var recentPlayedProvider = _providersRewardedVdo[0];
            _providersRewardedVdo.RemoveAt(0);
            _providersRewardedVdo.Add(recentPlayedProvider);
        }

        public bool TryToShowInterstitial(string waitingScreenText)
        {
            var localRuns = PlayerPrefs.GetInt("localRuns");
            var totalRuns = PlayerPrefs.GetInt("totalRuns");

            totalRuns++;
            localRuns++;

            _destroyWaitingScreen?.Invoke();

            if (totalRuns >= 0 && localRuns >= 2 && HasInterstitial())
            {
                totalRuns = 0;
                localRuns = 0;
                _destroyWaitingScreen = PopupManager.Instance.CreateWaitingPopup(waitingScreenText, true);
                ShowInterstitial(OnAdDone);
            }

            PlayerPrefs.SetInt("localRuns", localRuns);
            PlayerPrefs.SetInt("totalRuns", totalRuns);

            return false;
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
                    SetProviderPriority_Interstitial();
                    return;
                }

            callback(false);
        }

        private void SetProviderPriority_Interstitial()
        {
            if (!addBalancer)
                return;

            var recentPlayedProvider = _providersInterstitial[0];
            _providersInterstitial.RemoveAt(0);
            _providersInterstitial.Add(recentPlayedProvider);
        }
    }
}
