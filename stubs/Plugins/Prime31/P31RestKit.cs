// Stand-in for Prime31's P31RestKit namespace (plug-in, not in the repo): several scripts import it but use none of its
// types, so it only has to exist.
namespace P31RestKit
{
	internal static class NamespaceMarker { }
}
