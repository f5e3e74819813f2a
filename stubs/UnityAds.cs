// Plain stand-in for the Unity Ads SDK: supported on Android and iPhone only, ready once initialised
// there; Show logs the zone and, as a watched video does, reports Finished on a later frame.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public bool pause;
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool allowPrecache;
        static bool initialised;

        public static bool isSupported
        {
            get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
        }

        public static void Initialize(string appId, bool testMode)
        {
            initialised = true;
            Debug.Log("Unity Ads initialise: " + appId);
        }

        public static bool isReady(string zoneId = null) { return initialised && isSupported; }

        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("Unity Ads show: " + zoneId);
            Engine.Later(() => options.resultCallback(ShowResult.Finished));
        }
    }
}
