// Stand-in for Unity's UnityEngine.UI.Graphic (the engine is not rebuilt here): the base of every UI
// element that is drawn; nothing is drawn, color and material are kept.
namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;

        /// <summary>Null when none was set (Unity gives its default UI material then).</summary>
        public Material material { get; set; }
    }
}
