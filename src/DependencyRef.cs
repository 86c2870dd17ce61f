using UnityEngine;

public class DependencyRef {
	public int m_iRef;
	public AssetBundle m_kBundle;

	/// <summary>
	/// Unload(true) also destroys assets already loaded from this bundle.
	/// </summary>
	public void OnDestroy() {
		// 比较两个Object是否为空，而不是比较这两个Object本身
		// 需要注意的是Object与null之间的“!=”和“==”的判定，当且仅当Object与null之间使用“!=”和“==”的时候，
		// 该Object的“!=”和“==”操作就会被重载为对Object本身的存在性的判断，即而“foo != null”相当于“!(bool)foo”
		// 判断m_kBundle是否为空，不为空再做下面的删除
		if (null != m_kBundle) {
			// Useful when you have streamed AssetBundle, and want to unload it. 
			m_kBundle.Unload(true);
			// Cleared so that a repeat call skips the unload.
			m_kBundle = null;
		}
	}

}
