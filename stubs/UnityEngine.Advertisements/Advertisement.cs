// Stand-in for the Unity Ads SDK: no network. A game id makes a video ad ready, and a show logs
// it and leaves the next one ready.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        internal static bool initialized;

        public static void Initialize(string gameId) => initialized = !string.IsNullOrEmpty(gameId);
        public static bool IsReady() => initialized;

        public static void Show()
        {
            if (IsReady())
                Debug.Log("Unity Ads: video ad shown");
        }
    }
}
