// Stand-in for Unity's UnityEngine.EventSystems.IEventSystemHandler (the engine is not rebuilt here):
// the mark of every UI event handler interface.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }
}
