/// <summary>
/// Tracks one loaded object and the bundle paths it depends on. AddDependency raises each path's
/// count, and OnDestroy lowers it once for every recorded path.
/// </summary>
public class ObjectRef {
    public int m_iRef;
    public UnityEngine.Object m_kObject;
    public LoadState m_eLoadState;
    public System.Collections.Generic.List<string> m_listDependency = new System.Collections.Generic.List<string>();
    public ObjectRef() {
    }
    public void OnDestroy() {
        if (null != m_kObject) {
            // Resources.UnloadAsset does not accept a GameObject, so those are only dropped.
            if (m_kObject is UnityEngine.GameObject) {
                m_kObject = null;
            } else {
                UnityEngine.Resources.UnloadAsset(m_kObject);
                m_kObject = null;
            }
        }
        foreach (string dependency in m_listDependency) {
            Singleton<ResourceManager>.GetInstance().m_kLoad.m_dicDependencyRef[dependency].m_iRef--;
        }
    }
    public void AddDependency(string @file, DependencyRef dr) {
        m_listDependency.Add(@file);
        dr.m_iRef++;
    }
}
