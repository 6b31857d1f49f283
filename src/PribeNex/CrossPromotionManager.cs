/*
 * Builds the list of games to cross-promote from a ScriptableObject and optionally shuffles it. It
 * keeps only entries that have a store link for the running platform and are not the current game.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PribeNex
{
    public class CrossPromotionManager : MSingleton<CrossPromotionManager>
    {
        public CrossPlatformGamesScriptable gamesData;

        public List<MoreGamesEntry> GetListOfAvailableGames(bool randomized)
        {
            List<MoreGamesEntry> availableList = new List<MoreGamesEntry>();
            foreach (MoreGamesEntry entry in gamesData.gamesEntries)
            {
                // Any platform other than Android is treated as iOS, so the iOS link decides
                // there.
                if (Application.platform == RuntimePlatform.Android)
                {
                    if (!string.IsNullOrEmpty(entry.playstoreUrl) && entry.bundleID != MT_Settings.GAME_BUNDLE_ID)
                        availableList.Add(entry);
                }
                else
                {
                    if (!string.IsNullOrEmpty(entry.iosUrl) && entry.bundleID != MT_Settings.GAME_BUNDLE_ID)
                        availableList.Add(entry);
                }
            }

            if (randomized)
            {
                int count = availableList.Count;
                // Fisher–Yates shuffle: position i swaps with a random index from i to count-1,
                // because Random.Range excludes its int maximum. With 3 entries, i=0 picks from
                // 0..2 and i=1 picks from 1..2.
                for (int i = 0, cap = count - 1; i < cap; i++)
                {
                    int rand = Random.Range(i, count);
                    MoreGamesEntry temp = availableList[i];
                    availableList[i] = availableList[rand];
                    availableList[rand] = temp;
                }
            }

            return availableList;
        }
    }

    [System.Serializable]
    public class MoreGamesEntry
    {
        public string name;
        public string bundleID;
        public string iosUrl;
        public string playstoreUrl;
        public Sprite gameBanner;
    }
}
