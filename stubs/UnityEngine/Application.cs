// Stand-in for Unity's Application: the values that a device gives, which the host may set.
namespace UnityEngine
{
    public static class Application
    {
        public static string version = "1.0";
        public static string identifier = "";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static bool isPlaying = true;
    }
}
