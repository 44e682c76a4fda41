// Stand-in for Unity's UnityEngine.Screen and ScreenOrientation: a fixed portrait screen size, and the orientation.
namespace UnityEngine
{
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class Screen
    {
        public static int width { get; } = 720;
        public static int height { get; } = 1280;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }
}
