// Stand-in for the Unity engine's UnityEngine.Rendering namespace: src only imports it, so it holds a
// placeholder type that makes the namespace exist.
namespace UnityEngine.Rendering
{
    internal static class RenderingPlaceholder
    {
    }
}
