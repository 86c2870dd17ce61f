/*
 * Tweens a deck item's parent to a new local position while scaling it from its scale at the start
 * of the move to a target scale. onToNext sets the targets and turns the duration into a speed for
 * InterV3. onChange applies each reported position and lerps the scale by the same progress
 * factor.
 */
using UnityEngine;

public class DeckItem : TweenBaseV3 {
    private Vector3 m_toLocalPosition = Vector3.zero;
    private Vector3 m_toLocalScale;
    private Vector3 m_toOldLocalScale;

    void Awake()
    {
        this.enabled = false;
    }

    public void onInit()
    {
        m_toOldLocalScale = transform.parent.localScale;
        
    }

    public void onToNext(float _time, Vector3 _toLocalPosition, Vector3 _toScale)
    {
        m_toOldLocalScale = transform.parent.localScale;
        m_toLocalPosition = _toLocalPosition;
        m_toLocalScale = _toScale;

        // Example: 2 units over 0.5 s gives speed 4. A zero distance starts no tween, so the
        // target scale is not applied.
        float dis = Vector3.Distance(transform.parent.localPosition, m_toLocalPosition);
        if(!dis.Equals(0))
        {
            float speed = Mathf.Abs(dis / _time);
            InterV3(transform.parent.localPosition, m_toLocalPosition, speed);
        }
    }

    protected override void onUpdate(float interDis)
    {
        base.onUpdate(interDis);
    }

    protected override void onChange(Vector3 vec)
    {
        transform.parent.localPosition = vec;
        float scale = m_dis / m_dis_max;
        transform.parent.localScale = Vector3.Lerp(m_toOldLocalScale, m_toLocalScale, 1f - scale);
    }
}
