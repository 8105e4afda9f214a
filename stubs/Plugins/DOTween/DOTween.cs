// Stand-in for the DOTween plug-in (namespace DG.Tweening). The game's scripts only name the namespace
// in `using` lines and call none of its members, so the namespace is all that stands here.
namespace DG.Tweening
{
}
