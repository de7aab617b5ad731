// A plain stand-in of the ad network: it prints each ad that it shows or hides, and reports every
// video as watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Finished
    }

    public static class Advertisement
    {
        public static void Show(string ad, Action<ShowResult> resultCallback = null)
        {
            Console.WriteLine("ad: show " + ad);
            resultCallback?.Invoke(ShowResult.Finished);
        }

        public static void Hide(string ad) => Console.WriteLine("ad: hide " + ad);
    }
}
