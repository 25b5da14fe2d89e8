// Stand-in for the Unity Ads package, 3.x API (UnityEngine.Advertisements): plain, no ad service is
// reached. A placement is never ready unless a test's own call (Advertisement.StandInMakeReady) makes it
// ready with the result its showing ends in.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static readonly Dictionary<string, ShowResult> ready = new Dictionary<string, ShowResult>();

        public static void StandInMakeReady(string placementId, ShowResult result) { ready[placementId] = result; }
        public static void StandInReset() { ready.Clear(); Banner.isShowing = false; }

        public static bool IsReady(string placementId) { return ready.ContainsKey(placementId); }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result;
            if (!ready.TryGetValue(placementId, out result)) result = ShowResult.Failed;
            ready.Remove(placementId);
            EngineHost.NextFrame(() => { if (options != null && options.resultCallback != null) options.resultCallback(result); });
        }

        public static class Banner
        {
            public static bool isShowing { get; internal set; }
            public static void Hide(bool destroy = false) { isShowing = false; }
        }
    }
}
