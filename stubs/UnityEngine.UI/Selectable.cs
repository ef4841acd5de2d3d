// Stand-in for Unity's UnityEngine.UI.Selectable (the engine is not rebuilt here): the base of UI
// controls; only whether it takes taps.
namespace UnityEngine.UI
{
    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }
}
