// Stands in for Unity's engine API: the namespace UnityEngine.SocialPlatforms. One file names it;
// none of its types is called.
namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
	}
}
