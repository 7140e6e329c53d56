public class Singleton<T> where T : class, new()
{
    static T s_instance;

    /// <summary>
    /// Made on first use.
    /// </summary>
    public static T Instance { get { return s_instance ?? (s_instance = new T()); } }
}
