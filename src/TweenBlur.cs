/*
 * Animates the blur size of a BlurOptimized effect on the same object, enabling the effect and
 * tweening from its current size to the target within the given time.
 */
using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class TweenBlur : TweenBaseV1
{
    BlurOptimized m_blurOptimized = null;
    
    public void Init(float _from, float _to, float _time, Action _act)
    {

        m_blurOptimized = gameObject.GetComponent<BlurOptimized>();
        m_blurOptimized.enabled = true;

        // _from is ignored; the start is the current blurSize. Example: size 2, _to 6, _time 2
        // gives speed 2, made positive by Abs for shrinking blurs.
        float speed = (_to - m_blurOptimized.blurSize) / (_time);
        speed = Mathf.Abs(speed);
        InterV1(m_blurOptimized.blurSize, _to, speed, _act);
        
    }
    
    protected override void onChange(float fv)
    {
        m_blurOptimized.blurSize = fv;
    }	
}
