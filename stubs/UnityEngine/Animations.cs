// Stands in for Unity's engine API: the namespace UnityEngine.Animations. One file names it; none
// of its types is called.
namespace UnityEngine.Animations
{
	public class LookAtConstraint : Behaviour
	{
	}
}
