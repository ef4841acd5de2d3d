// Stand-in for Unity's UnityEngine.Renderer (the engine is not rebuilt here): nothing is drawn; it
// keeps enabled, material and a bounds size that a scene may set (the centre follows the object).
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Vector3 boundsSize;

        public bool enabled { get; set; } = true;

        public Material material { get; set; }

        public Bounds bounds
        {
            get { return new Bounds(transform == null ? Vector3.zero : transform.position, boundsSize); }
            set { boundsSize = value.size; }
        }
    }
}
