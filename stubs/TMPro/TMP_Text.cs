// Stand-in for TextMesh Pro's TMPro.TMP_Text (the engine is not rebuilt here): the base of TextMesh
// Pro labels; it keeps its text.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : Graphic
    {
        public string text { get; set; } = "";

        public void SetText(string text)
        {
            this.text = text;
        }
    }
}
