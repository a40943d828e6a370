// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): no ads are shown; Show reports Finished to its callback.
using System;

namespace UnityEngine.Advertisements
{
    /// <summary>
    /// Imitates Unity Ads without showing anything: Show calls its result callback at once, with
    /// Finished after Initialize and Failed before.
    /// </summary>
    public enum ShowResult { Failed = 0, Skipped = 1, Finished = 2 }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; private set; }
        public static bool isShowing { get; private set; }
        public static bool testMode { get; set; }
        public static void Initialize(string gameId, bool testMode) { isInitialized = true; Advertisement.testMode = testMode; }
        public static bool IsReady(string zoneId) { return isInitialized; }
        public static void Show() { Show(null, null); }
        public static void Show(string zoneId) { Show(zoneId, null); }
        public static void Show(string zoneId, ShowOptions options)
        {
            if (options != null && options.resultCallback != null) options.resultCallback(isInitialized ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
