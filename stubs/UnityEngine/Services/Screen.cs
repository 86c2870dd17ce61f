// Stand-in for the Unity engine's Screen and SleepTimeout (no engine runs here): a 1280x960 screen.
namespace UnityEngine
{
    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; } = 1280;
        public static int height { get; } = 960;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }
}
