// Stand-in for the Unity Ads service: no ad is ready unless the host or a test has set the result
// that the next ad reports; showing it hands that result to the callback.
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
        public static ShowResult? nextResult;

        public static bool IsReady(string placementId) => nextResult.HasValue;

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = nextResult.Value;
            nextResult = null;
            Debug.Log("Unity Ads: " + placementId + " " + result);
            options.resultCallback?.Invoke(result);
        }
    }
}
