// Stand-in for the Unity engine's Resources (no engine runs here): assets stay usable after they are
// unloaded, as persistent assets are reloaded on use.
namespace UnityEngine
{
    public static class Resources
    {
        public static void UnloadAsset(Object assetToUnload)
        {
            if (assetToUnload is GameObject || assetToUnload is Component || assetToUnload is AssetBundle)
            {
                Debug.LogError("UnloadAsset may only be used on individual assets and can not be used on GameObject's / Components / AssetBundles or GameManagers");
            }
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }
}
