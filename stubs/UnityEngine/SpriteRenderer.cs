// Stand-in for Unity's UnityEngine.SpriteRenderer (the engine is not rebuilt here): a renderer that
// keeps the sprite it would draw.
namespace UnityEngine
{
    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }
}
