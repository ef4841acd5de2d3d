// Stand-in for Unity's UnityEngine.EventSystems.PointerEventData (the engine is not rebuilt here):
// which finger touched where; the host makes it (Unity's takes the EventSystem).
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public int pointerId { get; set; }

        public Vector2 position { get; set; }
    }
}
