/*
 * Plays the normal or the disabled click sound through AudioManager, chosen by IsNormal, and
 * passes the inspector's random flag.
 */
using UnityEngine;
public class UIPlaySound : MonoBehaviour 
{
	[SerializeField] private bool m_isRandom;
	[SerializeField] private uint m_normalSoundId = 30010011u;
	[SerializeField] private uint m_disableSoundId = 30010013u;
	private bool m_isNormal = true;
	public bool IsNormal
	{
		set{ m_isNormal = value; }
		get{ return m_isNormal; }
	}

	public void OnPlay()
	{
		// IsNormal starts true, so the disabled sound plays only after code sets it to false.
		SingletonComponent<AudioManager>.GetInstance().PlaySound(IsNormal == true ? m_normalSoundId : m_disableSoundId,m_isRandom, true);
	}
}
