// Stand-in for Unity's UnityEngine.EventSystems.IPointerUpHandler (the engine is not rebuilt here):
// told when a finger that went down on the object is lifted; the host calls it.
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
