// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad is always ready, and showing one
// prints "[ad] unityads <placement>" and reports it watched to the end through the callback.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        private const string DefaultPlacement = "video";

        public static bool IsReady()
        {
            return IsReady(DefaultPlacement);
        }

        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(ShowOptions showOptions)
        {
            Show(DefaultPlacement, showOptions);
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Engine.Print("[ad] unityads " + placementId);
            if (showOptions != null && showOptions.resultCallback != null)
                showOptions.resultCallback(ShowResult.Finished);
        }
    }
}
