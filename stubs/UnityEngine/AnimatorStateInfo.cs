// Stand-in for Unity's UnityEngine.AnimatorStateInfo (the engine is not rebuilt here): the current
// state of an animator layer, as GetCurrentAnimatorStateInfo gives it.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly string stateName;

        internal AnimatorStateInfo(string stateName)
        {
            this.stateName = stateName;
        }

        /// <summary>True for the state's name, also with its layer in front ("Base Layer.Name").</summary>
        public bool IsName(string name)
        {
            return !string.IsNullOrEmpty(stateName) && (name == stateName || name == "Base Layer." + stateName);
        }
    }
}
