// Stand-in for the Spine runtime (namespace Spine). PlayerRankUpUI.cs only names the namespace in a
// `using` line and calls none of its members, so the namespace is all that stands here.
namespace Spine
{
}
