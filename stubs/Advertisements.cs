// Stand-in for Unity Ads (UnityEngine.Advertisements): its test ads are ready and a shown one plays
// to the end; setting Ready to false, as only tests or the host do, makes none ready.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool Ready = true;

        public static bool IsReady()
        {
            return Ready;
        }

        public static bool IsReady(string placementId)
        {
            return Ready;
        }

        public static void Show()
        {
            Show("video", new ShowOptions());
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("[Unity Ads] " + placementId + " shown to the end");
            showOptions.resultCallback?.Invoke(ShowResult.Finished);
        }
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public enum ShowResult
    {
        Finished
    }
}
