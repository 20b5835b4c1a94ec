// Stand-ins for the namespaces of two plug-ins the game names in `using` lines but does not call:
// DOTween (DG.Tweening) and the adjust SDK (com.adjust.sdk). A namespace reaches another assembly only
// through a type in it, hence one internal empty marker class each.
namespace DG.Tweening
{
	internal static class NamespaceMarker
	{
	}
}

namespace com.adjust.sdk
{
	internal static class NamespaceMarker
	{
	}
}
