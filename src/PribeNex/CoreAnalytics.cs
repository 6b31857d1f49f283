/*
 * Sends two Unity Analytics custom events: a session start, and a cross-promotion click tagged
 * with the runtime platform and product name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

namespace PribeNex
{
    public class CoreAnalytics
    {
        public static void OnGameSessionStarted()
        {
            Analytics.CustomEvent("GameSessionStarted");
        }

        public static void CrossPlatformClick(string name)
        {
            var dict = new Dictionary<string, object> {{"platform", Application.platform.ToString()}, {"product", name}};
            Analytics.CustomEvent("CrossPlatformClick", dict);
        }
    }
}
