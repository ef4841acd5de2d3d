// Stand-in for TextMesh Pro's TMPro.TextMeshProUGUI (the engine is not rebuilt here): a label on a UI
// canvas.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
