// Stand-in for UnityEngine.Screen: the size of the pretend screen, settable by the host.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
        public static float dpi = 96f;
    }
}
