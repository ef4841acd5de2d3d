// Stand-in for Unity's UnityEngine.Camera (the engine is not rebuilt here): nothing is rendered; the
// main camera and the orthographic size are kept.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        /// <summary>The first enabled Camera on an active object (Unity also asks for the MainCamera tag).</summary>
        public static Camera main
        {
            get { return FindObjectOfType<Camera>(); }
        }

        public float orthographicSize { get; set; } = 5f;
    }
}
