using UnityEngine;

/// <summary>
/// Component singleton: GetInstance() finds the GameObject named after T, or creates it with the component.
/// </summary>
public class SingletonComponent<T> : MonoBehaviour where T : Component
{
    private static T s_instance = null;

    public static T GetInstance()
    {
        if (s_instance == null)
        {
            GameObject go = GameObject.Find(typeof(T).Name);
            if (go == null)
            {
                go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
            }
            s_instance = go.GetComponent<T>();
            if (s_instance == null)
            {
                s_instance = go.AddComponent<T>();
            }
        }
        return s_instance;
    }
}
