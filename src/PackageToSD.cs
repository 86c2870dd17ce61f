/// <summary>
/// A coroutine, started by Do, sets m_bIsDone to true and then yields once.
/// </summary>
public class PackageToSD : UnityEngine.MonoBehaviour {
    public bool m_bIsDone;
    public PackageToSD() {
    }
    public void Do() {
        base.StartCoroutine(AppToSD());
    }
    public virtual System.Collections.IEnumerator AppToSD() {
        m_bIsDone = true;
        yield return 1f;
    }
}
