// Stands in for Unity's engine API: the namespace UnityEngine.Video. One file names it; none of
// its types is called.
namespace UnityEngine.Video
{
	public class VideoPlayer : Behaviour
	{
	}
}
