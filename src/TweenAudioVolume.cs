using System;
using UnityEngine;

/// <summary>
/// Fades an AudioSource's volume to a target over a time, then calls back once.
/// </summary>
public class TweenAudioVolume : TweenBaseV1
{
    AudioSource m_audio;

    public void Init(AudioSource _audio, float _volume, float _time, Action _act)
    {
        m_audio = _audio;
        float dis = Mathf.Abs(_volume - _audio.volume);
        // A zero time gives an infinite speed, which ends the fade on the next frame.
        InterV1(_audio.volume, _volume, _time > 0 ? dis / _time : float.MaxValue, _act);
    }

    protected override void onChange(float fv)
    {
        m_audio.volume = fv;
    }
}
