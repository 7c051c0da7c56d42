// Stand-in for the Unity Ads service (UnityEngine.Advertisements): an ad is always ready, Show prints
// the zone and reports Finished. Only a test's own call sets TestReady or TestResult.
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
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool TestReady = true;
        public static ShowResult TestResult = ShowResult.Finished;

        public static bool isShowing => false;

        public static bool IsReady(string placementId) => TestReady;

        public static void Show(string placementId, ShowOptions options)
        {
            Player.Print("rewarded ad shown: " + placementId);
            options.resultCallback?.Invoke(TestResult);
        }
    }
}
