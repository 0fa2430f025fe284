// Stand-in for the ad service (UnityEngine.Advertisements): showing an ad prints its zone and
// reports a finished showing to the options' callback.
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
        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("Ad shown: " + zoneId);
            if (options != null && options.resultCallback != null)
                options.resultCallback(ShowResult.Finished);
        }
    }
}
