/*
 * Enables every CharDeadExp component found on the given transform and, by recursion, on all its
 * descendants.
 */
using UnityEngine;

public class DeadComponent : MonoBehaviour
{
    public void DoDead(Transform tr)
    {
        CharDeadExp charDeadExp = tr.GetComponent<CharDeadExp>();
        if(charDeadExp != null)
        {
            charDeadExp.enabled = true;
        }
        for(int i = 0; i < tr.childCount; i++)
        {
            DoDead(tr.GetChild(i));
        }
    }
}
