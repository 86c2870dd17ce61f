// Stand-in for the Unity engine's UnityEngine.Assertions namespace (no engine runs here): src only imports it.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
