// Stand-in for Unity's UnityEngine.Sprite (the engine is not rebuilt here): an image asset; here a blank placeholder with a name.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        public Sprite()
        {
        }
    }
}
