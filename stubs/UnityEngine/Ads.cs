// Stand-in for the Unity Ads service, not the service: ads are reported as lines and always finish.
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
        static string _gameId;
        public static bool isShowing { get; private set; }

        internal static void Reset() { _gameId = null; isShowing = false; }

        public static void Initialize(string gameId, bool testMode) => _gameId = gameId;

        /// <summary>True once initialized with a game id, while no ad shows.</summary>
        public static bool IsReady() => !string.IsNullOrEmpty(_gameId) && !isShowing;
        public static bool IsReady(string placementId) => IsReady();

        public static void Show() => Show(null, null);
        public static void Show(ShowOptions options) => Show(null, options);
        public static void Show(string placementId, ShowOptions options)
        {
            isShowing = true;
            Engine.Report("ad: " + (placementId ?? "default"));
            isShowing = false;
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
