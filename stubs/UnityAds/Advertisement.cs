// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): ready once initialized; Show
// prints "[ad] PLACEMENT" and reports a finished view at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        public static bool isShowing => false;

        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady() => initialized;
        public static bool IsReady(string placementId) => initialized;
        public static void Show() => Show(null, null);

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("[ad] " + (placementId ?? "default"));
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
