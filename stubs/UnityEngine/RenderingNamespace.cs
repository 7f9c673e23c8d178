// Stand-in for Unity's UnityEngine.Rendering namespace: the game only names it in a using, so it holds an anchor type.
namespace UnityEngine.Rendering
{
    internal static class NamespaceAnchor
    {
    }
}
