// Stand-in for Unity's UnityEngine.EventSystems.IPointerEnterHandler (the engine is not rebuilt here):
// told when a finger moves onto the object; the host calls it.
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
