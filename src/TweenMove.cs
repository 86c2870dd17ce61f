/*
 * Moves an object in world space along a straight line at a fixed speed, with an optional curve,
 * and can face it away from the destination first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class TweenMove : TweenBaseV3
{
 
    public void InterMove(Vector3 from, Vector3 to, float speed, Action act, List<float> curve=null, bool bLookAtPos = false)
    {
        InterV3(from, to, speed, act, curve);
        if (bLookAtPos)
        {
            // Mirrors to about from, so the object looks away from the target and its back faces
            // the move. Example: from (0,0,0), to (1,0,2) gives (-1,0,-2), levelled to from's
            // height.
            Vector3 vLookPos = 2 * from - to;
            vLookPos.y = from.y;
            gameObject.transform.LookAt(vLookPos, Vector3.up);
        }
    }

    protected override void onChange(Vector3 vec)
    {
        transform.position = vec;
    }
}
