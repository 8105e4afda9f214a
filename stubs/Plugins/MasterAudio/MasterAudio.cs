// Stand-in for the MasterAudio plug-in (namespace DarkTonic.MasterAudio). The game's scripts only name
// the namespace in `using` lines and call none of its members, so the namespace is all that stands here.
namespace DarkTonic.MasterAudio
{
}
