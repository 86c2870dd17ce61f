namespace Chronicle
{
    /// <summary>
    /// The global Utils under the name the Chronicle callers use; its statics are reached through it.
    /// </summary>
    public class Utils : global::Utils
    {
    }
}
