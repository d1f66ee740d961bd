/*
 * Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no ad network is reached. After
 * Initialize every placement is ready, and a shown ad reports Finished through its result callback
 * on the next frame, as the real one reports after the ad closes.
 */
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode) { initialized = !string.IsNullOrEmpty(gameId); }

        public static bool IsReady(string placementId) { return initialized; }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Engine.nextFrame.Add(() => showOptions?.resultCallback?.Invoke(initialized ? ShowResult.Finished : ShowResult.Failed));
        }
    }
}
