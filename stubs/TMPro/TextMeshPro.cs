// Stand-in for TextMesh Pro's TMPro.TextMeshPro (the engine is not rebuilt here): a label placed in
// the world, such as the weightlifting score board.
namespace TMPro
{
    public class TextMeshPro : TMP_Text
    {
    }
}
