// Stands in for Unity's engine API: the namespace UnityEngine.Events. Two files name it; none of
// its types is called, so it holds only UnityAction.
namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
