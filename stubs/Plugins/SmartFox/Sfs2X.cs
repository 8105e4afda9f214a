// Stand-in for the SmartFox client (namespaces Sfs2X.*). ClubSceneProtocol.JoinRequests.cs only names these
// namespaces in `using` lines and calls none of their members, so the namespaces are all that stand here.
namespace Sfs2X.Entities
{
}

namespace Sfs2X.Logging
{
}

namespace Sfs2X.Requests
{
}
