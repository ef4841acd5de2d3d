// Stand-in for Unity's UnityEngine.EventSystems.EventTriggerType (the engine is not rebuilt here):
// the kinds of event an EventTrigger entry answers, in Unity's order (the rest left out).
namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerEnter = 0,
        PointerExit = 1,
        PointerDown = 2,
        PointerUp = 3,
        PointerClick = 4
    }
}
