// Stand-in for Unity's UnityEngine.Renderer (the engine is not rebuilt here): nothing is drawn; it
// keeps enabled and material, and its bounds have no size (the centre follows the object).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;

        public Material material { get; set; }

        public Bounds bounds
        {
            get { return new Bounds(transform == null ? Vector3.zero : transform.position, Vector3.zero); }
        }
    }
}
