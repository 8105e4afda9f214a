// Stand-in for the SimpleJSON library (namespace SimpleJSON). Net/GProtocol.cs only names the namespace
// in a `using` line and calls none of its members, so the namespace is all that stands here.
namespace SimpleJSON
{
}
