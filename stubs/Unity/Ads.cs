// Stands in for the Unity Ads service (UnityEngine.Advertisements): it never has an ad ready and never
// shows one, so listeners are never called.
namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public interface IUnityAdsListener
    {
        void OnUnityAdsReady(string placementId);
        void OnUnityAdsDidError(string message);
        void OnUnityAdsDidStart(string placementId);
        void OnUnityAdsDidFinish(string placementId, ShowResult showResult);
    }

    public static class Advertisement
    {
        public static void Initialize(string gameId, bool testMode = false) { }
        public static void AddListener(IUnityAdsListener listener) { }
        public static bool IsReady(string placementId) { return false; }
        public static void Show(string placementId) { }
    }
}
