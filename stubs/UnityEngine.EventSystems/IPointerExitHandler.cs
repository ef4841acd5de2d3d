// Stand-in for Unity's UnityEngine.EventSystems.IPointerExitHandler (the engine is not rebuilt here):
// told when a finger moves off the object; the host calls it.
namespace UnityEngine.EventSystems
{
    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
