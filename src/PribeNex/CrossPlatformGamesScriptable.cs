/*
 * Asset holding a list of MoreGamesEntry items, creatable from the Unity Create menu.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PribeNex
{
    [CreateAssetMenu(fileName = "CrossPlatformGames", menuName = "PribeNex/CrossPlatformGames", order = 1)]
    public class CrossPlatformGamesScriptable : ScriptableObject
    {
        public List<MoreGamesEntry> gamesEntries = new List<MoreGamesEntry>();
    }
}
