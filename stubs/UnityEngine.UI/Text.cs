// Stand-in for Unity's UnityEngine.UI.Text (the engine is not rebuilt here): a UI label that keeps
// its text.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }
}
