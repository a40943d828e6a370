// Stand-in for the Umeng analytics SDK (namespace Umeng, classes Analytics and GA): no analytics service
// exists here, so the calls report nothing anywhere.
namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { }
        public static void SetLogEnabled(bool value) { }
    }

    public static class GA
    {
        public static void SetUserLevel(int level) { }
        public static void ProfileSignIn(string userId) { }
        public static void ProfileSignOff() { }
        public static void Buy(string item, int amount, double price) { }
    }
}
