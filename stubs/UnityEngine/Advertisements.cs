// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no network. An ad is ready
// unless one is showing; a shown ad plays for one second of unscaled time and ends.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        internal static float showingUntil = -1;
        public static bool isShowing => Time.unscaledTime < showingUntil;
        public static bool IsReady() => !isShowing;
        public static void Show() => showingUntil = Time.unscaledTime + 1;
    }
}
