/*
 * Tween that moves the object's height toward m_TargetHeight, passing start, target, speed and the
 * completion action to the base InterV1.
 */
using UnityEngine;

public class MoveUp : TweenBaseV1 
{
    public float m_TargetHeight = -25.5f;
    public float m_Time = 3f;
    

    public void StartDo(System.Action act)
    {              
        enabled = true;
        // Signed distance divided by duration. From y = -10 to -25.5 over 3, this gives about
        // -5.17.
        float Speed = (m_TargetHeight - transform.position.y) / m_Time;
        
        InterV1(transform.position.y, m_TargetHeight,Speed, act);        
    }

    protected override void onChange(float fv)
    {
        Vector3 vPos = gameObject.transform.position;
        vPos.y = fv;
        gameObject.transform.localPosition = vPos;
		gameObject.isStatic = true;
    }

   
}
