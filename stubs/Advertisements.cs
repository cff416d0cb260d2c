// Stand-in for Unity Ads: no network; an advert is printed and reported as watched to the end.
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
        public static void Show(ShowOptions options)
        {
            Engine.Print("Unity Ads: advert shown -> Finished");
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
