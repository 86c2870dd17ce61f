/*
 * Each LateUpdate, once a non-looping sibling AudioSource stops, it stops the parent
 * AudioLoadComponent; otherwise it copies AudioManager.m_pitch onto the source.
 */
using UnityEngine;

public class AudioSourceInfo : MonoBehaviour
{
    [HideInInspector]
    public float m_audioLength;
    AudioSource m_audio;

    void Awake()
    {
        m_audio = GetComponent<AudioSource>();
    }

    void LateUpdate()
    {
        if (null != m_audio)
        {
            if (!m_audio.isPlaying&&!m_audio.loop)
            {
                m_audio.Stop();
                GetComponentInParent<AudioLoadComponent>().Stop();
            }

			else{

				m_audio.pitch = SingletonComponent<AudioManager>.GetInstance().m_pitch;

			}

        }
    }

}
