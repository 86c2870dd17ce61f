/// <summary>
/// Plain singleton base: GetInstance() creates the one T on first use.
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T s_instance = null;

    public static T GetInstance()
    {
        if (s_instance == null)
        {
            s_instance = new T();
        }
        return s_instance;
    }
}
