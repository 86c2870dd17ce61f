/*
 * Singleton that drives the book's page-turn animations from page objects registered by
 * PageComponent. L2R and R2L record the target page id and load that page's material from
 * PageSetTable onto the matching animated page. They then play the whole-book animation and,
 * unless it is immediate, disable the UI EventSystem. Finish must follow a turn: it runs the
 * stored callback and re-enables input. ChangeLeft and ChangeRight later apply the same target id
 * to the static pages.
 */
using UnityEngine;

public class PageManager : Singleton<PageManager>
{
    public enum eAnim
    {
        eTotal = 0,
        eLeft,
        eRight
    }

    [HideInInspector]
    public GameObject m_goLeft;
    [HideInInspector]
    public GameObject m_goRight;
    [HideInInspector]
    public GameObject m_goAnimLeft;
    [HideInInspector]
    public GameObject m_goAnimRight;
    [HideInInspector]
    public Animator m_animTotal;
    [HideInInspector]
    public Animator m_animLeft;
    [HideInInspector]
    public Animator m_animRight;

    /// <summary>
    /// Found under UIRoot on the first turn and cached. It stays null until a turn has run.
    /// </summary>
    private GameObject m_eventSystem;
    /// <summary>
    /// Target page id from the last turn or ChangeMaterial call, read later by ChangeLeft and
    /// ChangeRight.
    /// </summary>
    protected uint m_goalID;
    /// <summary>
    /// Held until Finish. A new turn started before Finish replaces the previous callback.
    /// </summary>
    LCCB m_callBack = null;
    public void L2R(uint id,LCCB CallBack)
    {
        L2R(id,false, CallBack);
    }
    public void L2R(uint id,bool imm,LCCB CallBack)
    {
        if (null == m_eventSystem)
        {
            m_eventSystem = UnityEngine.GameObject.Find("UIRoot").transform.Find("EventSystem").gameObject;
        }
        m_goalID = id;
        m_callBack = CallBack;
        PageComponent pc = m_goAnimLeft.GetComponent<PageComponent>();
        pc.ChangeMaterial(PageSetTable.Get(m_goalID).m_sPageMatPathL);
        if (m_animTotal)
        {
            if (imm)
            {
                // Normalized time 1.0 jumps to the end of the clip. Input stays enabled, so no
                // Finish is needed to restore it.
                m_animTotal.Play("LtoR", 0,1.0f);
                SingletonComponent<AudioManager>.GetInstance().PlaySound(30010001);
            }
            else
            {
                m_animTotal.Play("LtoR");
                SingletonComponent<AudioManager>.GetInstance().PlaySound(30010001);
                // Input stays off until Finish turns it back on.
                m_eventSystem.SetActive(false);
            }
        }
        else
        {
            Debug.LogError("not found anim");
        }
    }

    public void R2L(uint id,LCCB CallBack)
    {
        R2L(id,false,CallBack);
    }
    public void R2L(uint id,bool imm, LCCB CallBack)
    {
        if (null == m_eventSystem)
        {
            m_eventSystem = UnityEngine.GameObject.Find("UIRoot").transform.Find("EventSystem").gameObject;
        }
        m_goalID = id;
        m_callBack = CallBack;
        PageComponent pc = m_goAnimRight.GetComponent<PageComponent>();
        pc.ChangeMaterial(PageSetTable.Get(m_goalID).m_sPageMatPathR);
        if (m_animTotal)
        {
            if (imm)
            {
                m_animTotal.Play("RtoL", 0, 1.0f);
                SingletonComponent<AudioManager>.GetInstance().PlaySound(30010001);
            }
            else
            {
                m_animTotal.Play("RtoL");
                m_eventSystem.SetActive(false);
                SingletonComponent<AudioManager>.GetInstance().PlaySound(30010001);
            }
        }
        else
        {
            Debug.LogError("not found anim");
        }
    }
    /// <summary>
    /// Loads the target page's materials onto both animated pages without playing any animation.
    /// </summary>
    [LuaInterface.NoToLua]
    public void ChangeMaterial(uint id)
    {
        m_goalID = id;
        PageComponent pcr = m_goAnimRight.GetComponent<PageComponent>();
        pcr.ChangeMaterial(PageSetTable.Get(m_goalID).m_sPageMatPathR);
        PageComponent pcl = m_goAnimLeft.GetComponent<PageComponent>();
        pcl.ChangeMaterial(PageSetTable.Get(m_goalID).m_sPageMatPathL);
    }

    public void PlayLeft()
    {
        if (m_animLeft)
        {
            m_animLeft.Play("TurnOnce");
        }
        else
        {
            Debug.LogError("not found anim");
        }
    }
    public void PlayRight()
    {
        if (m_animRight)
        {
            m_animRight.Play("TurnOnce");
        }
        else
        {
            Debug.LogError("not found anim");
        }
    }

    /// <summary>
    /// Uses m_goalID, so it shows the page chosen by the last L2R, R2L or ChangeMaterial call.
    /// </summary>
    public void ChangeRight()
    {
        PageComponent pcr = m_goRight.GetComponent<PageComponent>();
        pcr.ChangeMaterial(PageSetTable.Get(m_goalID).m_sPageMatPathR);
    }

    public void ChangeLeft()
    {
        PageComponent pcl = m_goLeft.GetComponent<PageComponent>();
        pcl.ChangeMaterial(PageSetTable.Get(m_goalID).m_sPageMatPathL);
    }

    /// <summary>
    /// Takes material file names directly, not a table id, and sets a render queue on both static
    /// pages.
    /// </summary>
    public void onInCampaign(string _left,string _right,int renderQueue)
    {
        PageComponent pcl = m_goLeft.GetComponent<PageComponent>();
        pcl.ChangeMaterial(_left, renderQueue);
        PageComponent pcr = m_goRight.GetComponent<PageComponent>();
        pcr.ChangeMaterial(_right, renderQueue);
    }

    /// <summary>
    /// Runs the callback before re-enabling input. It requires a prior L2R or R2L, because
    /// m_eventSystem is null until one has run.
    /// </summary>
    public void Finish()
    {
        if (m_callBack != null)
        {
            m_callBack.CallBack();
            m_callBack = null;
        }
        m_eventSystem.SetActive(true);
    }
}
