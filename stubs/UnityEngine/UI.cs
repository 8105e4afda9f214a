// Stands in for Unity's engine API: the namespace UnityEngine.UI (uGUI). The game draws its screens
// with NGUI; a few files still name this namespace, and none of its types is called.
namespace UnityEngine.UI
{
	public abstract class Graphic : Behaviour
	{
	}
}
