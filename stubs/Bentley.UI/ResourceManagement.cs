// Stand-in for MicroStation CONNECT (a CAD system, not rebuilt here): its resource management
// namespace, which the CONNECT program imports and uses nothing of.
namespace Bentley.ResourceManagement
{
	internal static class Namespace
	{
	}
}
