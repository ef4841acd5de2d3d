// Stand-in for Unity's UnityEngine.EventSystems.IPointerDownHandler (the engine is not rebuilt here):
// told when a finger goes down on the object; the host calls it.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
