// Stand-in for TextMeshPro (namespace TMP). Net/GProtocol.ClubNewsFeed.cs only names the namespace in a `using`
// line and calls none of its members, so the namespace is all that stands here.
namespace TMP
{
}
