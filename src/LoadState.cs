/// <summary>
/// Where an ObjectRef's asset is: not asked for yet, being loaded, or in the cache.
/// </summary>
public enum LoadState
{
    NOT_LOAD = 0,
    LOADING,
    LOADED,
}
