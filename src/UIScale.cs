/*
 * On Start, sets this object's local scale to m_scale, or, when m_isOnlyChild is set, sets each
 * direct child to m_scale and leaves this object's own scale as it was.
 */
using UnityEngine;

public class UIScale : MonoBehaviour
{
	[SerializeField] private bool m_isOnlyChild;
	[SerializeField] private Vector3 m_scale = Vector3.one;

	private void Start()
	{
		if( m_isOnlyChild == true ) {
			for (int i = 0; i < transform.childCount; i++) {
				transform.GetChild (i).localScale = m_scale;
			}
		} else {
			transform.localScale = m_scale;
		}
	}
}
