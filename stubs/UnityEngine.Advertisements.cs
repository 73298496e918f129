// Stand-in for the Unity Ads package (UnityEngine.Advertisements): a plain ad service that prints
// what it shows. A rewarded view ends Finished unless a test's own call sets another result.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions { public Action<ShowResult> resultCallback; }

    public static class Advertisement
    {
        public static bool isInitialized;
        public static ShowResult result = ShowResult.Finished;

        public static bool isSupported => true;
        public static void Initialize(string gameId, bool testMode) { isInitialized = true; }
        public static bool IsReady() => isInitialized;
        public static bool IsReady(string zone) => isInitialized;
        public static void Show() { Console.WriteLine("Unity Ads: shows an ad"); }
        public static void Show(string zone, ShowOptions options)
        {
            Console.WriteLine("Unity Ads: shows " + zone + ", " + result);
            options.resultCallback(result);
        }
    }
}
