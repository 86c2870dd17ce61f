/// <summary>
/// What the version check found: nothing to do, a new client needed, or patches to download.
/// </summary>
public enum VersionType
{
    NoUpdate,
    BigUpdate,
    HotUpdate,
}
