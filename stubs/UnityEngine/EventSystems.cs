// Stands in for Unity's engine API: the namespace UnityEngine.EventSystems. A few files name it;
// none of its types is called.
namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
	}
}
