// Stand-in for Unity's analytics and ads services, which can't be reached here: an analytics event is printed
// with its parameters, and the ad network is ready once initialised and shows an ad by printing it.
namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
            Debug.Log($"Analytics: {customEventName} {string.Join(", ", eventData.Select(p => p.Key + p.Value))}");
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;
        public static void Initialize(string gameId) => initialized = true;
        public static bool IsReady() => initialized;
        public static void Show() => Debug.Log("Unity Ads: video ad shown");
    }
}
