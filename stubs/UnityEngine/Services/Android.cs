// Stand-in for the Unity engine's AndroidJavaObject and AndroidJavaClass (no engine runs here, and no Java):
// each call logs what it was asked and does nothing.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string m_name;

        public AndroidJavaObject(string className)
        {
            m_name = className;
        }

        public void Call(string methodName, params object[] args) { Debug.Log("AndroidJava " + m_name + "." + methodName + " (ignored)"); }

        // An object field gives a stand-in object, so calls on it are logged too.
        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("AndroidJava " + m_name + "." + fieldName + " (ignored)");
            return (T)(object)new AndroidJavaObject(m_name + "." + fieldName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
