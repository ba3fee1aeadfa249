// Stand-in for FishNet namespaces the game only imports (FishNet.Object.Synchronizing, GameKit.Dependencies.Utilities.Types): no public types.
namespace FishNet.Object.Synchronizing
{
    internal static class NamespaceAnchor
    {
    }
}

namespace GameKit.Dependencies.Utilities.Types
{
    internal static class NamespaceAnchor
    {
    }
}
