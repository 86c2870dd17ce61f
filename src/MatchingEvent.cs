/*
 * Holds only an empty onMatched handler; calling it has no effect.
 */
using UnityEngine;
using DG.Tweening;
using DataModel;

public class MatchingEvent : MonoBehaviour
{
    public void onMatched()
    {
    }
}
