// Stand-in for the Unity engine's UnityAction delegates and UnityEvent (no engine runs here, and nothing
// invokes an event, so listeners are not kept).
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        public void AddListener(UnityAction call)
        {
        }
    }

    public class UnityEvent<T0>
    {
    }
}
