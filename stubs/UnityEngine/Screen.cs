// Stand-in for Unity's UnityEngine.Screen (the engine is not rebuilt here): a phone in landscape.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }
}
