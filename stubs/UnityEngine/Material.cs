// Stand-in for Unity's UnityEngine.Material (the engine is not rebuilt here): a shader setup asset; here a blank placeholder with a name.
namespace UnityEngine
{
    public class Material : Object
    {
        public Material()
        {
        }

        public Material(string name)
        {
            this.name = name;
        }
    }
}
