/*
 * Moves a campaign picture between slot positions and blends its shader gray level, tint colour
 * and depth value from the old slot's settings to the new slot's. Awake registers the component
 * with CampaignManager and disables it. Init places the parent at a slot and applies that slot's
 * values at once. ToNext records the old and new values and starts a tween, and the positions the
 * tween reports through onChange drive both the movement and all three blends. onChange uses the
 * depth renderer that Init caches, so Init must run before the first ToNext.
 */
using UnityEngine;
using System;

public class CampaignComponent : TweenBaseV3
{
    [SerializeField]
    private int m_campaignId = 0;

    private MeshRenderer m_picMesh = null;
    private MeshRenderer m_depthMesh = null;
    /// <summary>
    /// Start and end values for the blends in onChange, captured by ToNext from the slot at m_pos
    /// and from the target slot.
    /// </summary>
    private float m_oldGray;
    private float m_newGray;
    private Color m_oldColor;
    private Color m_newColor;
    private float m_oldDepth;
    private float m_newDepth;
    [HideInInspector]
    public int m_sortId = 0;
    /// <summary>
    /// Slot the component occupies now; ToNext reads it as the old slot before overwriting it.
    /// </summary>
    public int m_pos = 0;
    [SerializeField]
    float m_moveTime = 1f;
    void Awake()
    {
        m_sortId = m_campaignId;
        m_picMesh = transform.GetChild(0).GetComponent<MeshRenderer>();
        Singleton<CampaignManager>.GetInstance().addCampaign(this);
        this.enabled = false;
    }

    public void Init(Transform _ts, int _pos, int _renderQueue)
    {
        Transform root = transform.parent;
        // Init works on the parent transform, so position, rotation and scale reset the whole
        // group, including both meshes.
        root.gameObject.SetActive(true);
        root.position = _ts.position;
        root.localRotation = Quaternion.identity;
        root.localScale = Vector3.one;
        m_pos = _pos;
        root.gameObject.SetActive(true);

        if (null == m_depthMesh)
        {
            // The depth renderer is looked up lazily from the second child and cached for later
            // Init calls and for onChange.
            m_depthMesh = transform.GetChild(1).GetComponent<MeshRenderer>();
        }

        // .material returns this renderer's own material instance, so the queue and shader values
        // set here affect only this picture.
        m_picMesh.material.renderQueue = _renderQueue;
        m_picMesh.material.SetFloat("_Lerp", Singleton<CampaignManager>.GetInstance().GetGrayScale(_pos));
        Color color = Singleton<CampaignManager>.GetInstance().GetColor(_pos);
        m_picMesh.material.SetColor("_Color", color);

        float depth = Singleton<CampaignManager>.GetInstance().GetDepth(_pos);

        m_depthMesh.material.SetFloat("_DepthColor", depth);
    }

    public void Hide()
    {
        transform.parent.gameObject.SetActive(false);
    }

    public void ToNext(Transform _next, int _pos)
    {
        m_oldGray = Singleton<CampaignManager>.GetInstance().GetGrayScale(m_pos);
        m_newGray = Singleton<CampaignManager>.GetInstance().GetGrayScale(_pos);
        m_oldColor = Singleton<CampaignManager>.GetInstance().GetColor(m_pos);
        m_newColor = Singleton<CampaignManager>.GetInstance().GetColor(_pos);
        m_oldDepth = Singleton<CampaignManager>.GetInstance().GetDepth(m_pos);
        m_newDepth = Singleton<CampaignManager>.GetInstance().GetDepth(_pos);
        if (null != _next)
        {
            float dis = Vector3.Distance(transform.parent.position, _next.position);
            // A zero distance starts no tween, so the new slot's gray, colour and depth are
            // recorded but not applied.
            if(!dis.Equals(0))
            {
                // Example: a 6-unit move with m_moveTime 1.5 gives speed 4, so each move lasts
                // about m_moveTime whatever its length.
                float speed = Mathf.Abs(dis / m_moveTime);
                InterV3(transform.parent.position, _next.position, speed);
            }

        }
        // m_pos is updated even when _next is null, so the next ToNext blends from this slot.
        m_pos = _pos;
    }

    public int GetCampaignId()
    {
        return m_campaignId;
    }

    protected override void onUpdate(float interDis)
    {
        base.onUpdate(interDis);
    }

    protected override void onChange(Vector3 vec)
    {
        transform.parent.position = vec;
        // 1 - m_dis/m_dis_max is the blend factor: with m_dis 3 and m_dis_max 4 it is 0.25, a
        // quarter of the way from the old slot's values to the new.
        float scale = m_dis / m_dis_max;
        float _lerp = Mathf.Lerp(m_oldGray, m_newGray, 1f - scale);
        Color _color = Color.Lerp(m_oldColor, m_newColor, 1f - scale);
        float _depth = Mathf.Lerp(m_oldDepth, m_newDepth, 1f - scale);
        m_picMesh.material.SetFloat("_Lerp", _lerp);
        m_picMesh.material.SetColor("_Color", _color);
        m_depthMesh.material.SetFloat("_DepthColor", _depth);
    }
}
