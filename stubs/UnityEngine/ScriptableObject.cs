// Stand-in for the Unity engine's ScriptableObject (no engine runs here).
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
