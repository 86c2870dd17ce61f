/*
 * Sets the Text's line spacing from its number of lines. t() acts only if the two inspector lists
 * are non-empty and of equal length and the text has changed since the last check. It then uses
 * the spacing of the first range whose x is at most the line count and whose y is above it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpdateTextLineSpace : MonoBehaviour
{
	Text m_text;
	string m_oldText;
	[SerializeField] private List<Vector2> m_separatorCount = new List<Vector2>();
	[SerializeField] private List<float> m_lineSpacings = new List<float>();

	private void Awake()
	{
		m_text = gameObject.GetComponent<Text>();
		m_oldText = m_text.text;
	}

	private void LateUpdate()
	{

	}

	public void t()
	{
		if( m_separatorCount.Count == 0 ) {
			return;
		}
		if( m_separatorCount.Count != m_lineSpacings.Count ) {
			return;
		}
		if (!m_oldText.Equals(m_text.text)) {
			m_oldText = m_text.text;
			string[] splitArray = m_text.text.Split(new char[]{'\n'});
			for( int i = 0; i < m_separatorCount.Count; i++ ) {
				// Lines are counted by splitting on '\n': "a\nb\nc" gives 3, which matches the
				// range (1, 4) but not (4, 6).
				if( m_separatorCount[i].x <= splitArray.Length && m_separatorCount[i].y > splitArray.Length ) {
					m_text.lineSpacing = m_lineSpacings[i];
					break;
				}
			}
		}
	}
}
