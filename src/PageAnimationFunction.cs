/*
 * During Awake, registers this object's Animator with PageManager in the slot chosen by m_eType,
 * then relays page animation events to PageManager.
 */
using UnityEngine;

public class PageAnimationFunction : MonoBehaviour
{
	[SerializeField]
	private PageManager.eAnim m_eType;

	private void Awake()
	{
		// Another type registers nothing, and a later instance with the same type replaces the
		// earlier Animator.
		if (m_eType == PageManager.eAnim.eTotal)
		{
			Singleton<PageManager>.GetInstance().m_animTotal = GetComponent<Animator>();
		}
		else if (m_eType == PageManager.eAnim.eRight)
		{
			Singleton<PageManager>.GetInstance().m_animRight = GetComponent<Animator>();
		}
		else if (m_eType == PageManager.eAnim.eLeft)
		{
			Singleton<PageManager>.GetInstance().m_animLeft = GetComponent<Animator>();
		}
	}
	public void L2R()
	{
		// L2R calls PlayLeft and R2L calls PlayRight.
		Singleton<PageManager>.GetInstance().PlayLeft();
	}
	public void R2L()
	{
		Singleton<PageManager>.GetInstance().PlayRight();
	}
	public void ChangeRight()
	{
		Singleton<PageManager>.GetInstance().ChangeRight();
	}
	public void ChangeLeft()
	{
		Singleton<PageManager>.GetInstance().ChangeLeft();
	}
	public void Finished()
	{
		Singleton<PageManager>.GetInstance().Finish();
	}
}
