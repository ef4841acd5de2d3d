// Stand-in for Unity's UnityEngine.Events.UnityAction (the engine is not rebuilt here): a listener
// without arguments.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
