// Stand-in for Unity's UnityEngine.EventSystems.BaseEventData (the engine is not rebuilt here): the
// data handed to UI event handlers; the host makes it (Unity's takes the EventSystem).
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }
}
