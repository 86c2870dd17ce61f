/*
 * Lays out level-select boards on numbered slots taken from the children of LevelSelectPoints
 * under the original scene camera; each slot carries a gray scale, color and depth. Init fills the
 * slot tables and spawns hidden loader objects, and components register through addCampaign.
 * initPosition places the components from slot m_selectPos onward and builds per-component clamp
 * bounds. onNext and onLast shift every component one slot, with those bounds keeping them from
 * running past the ends. GetCampaignID reports whichever component sits on the selected slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Chronicle;
/// <summary>
/// 选关的管理类，主要是用来管理所有的NiuHead
/// </summary>
public class CampaignManager : Singleton<CampaignManager>
{
    //prefab路径
    readonly string m_prefabPath = "UI/prefab/LevelSelect_LevelBoards/LevelBoard_";
    //初始化聚焦点
    readonly int m_selectPos = 2;
    //prefab资源个数
    readonly int m_prefabCount=7;
    //不同位置的灰度值，也即偏移值
    private Dictionary<int, float> m_dicGrayScale;
    //不同位置的隶属关系。
    private Dictionary<int, Color> m_dicColor;
    //不同位置对于中心的坐标
    private Dictionary<int, Transform> m_dicPosition;
    //不同位置的深度
    private Dictionary<int,float> m_dicDepth;
    //管理的所有角色组件
    private List<CampaignComponent> m_list;
    //上一次动画前3个+两个
    private List<int> m_listNextLimit;
    //下一次动画前3个+两个
    private List<int> m_listLastLimit;
    //当前关卡Id
    private int m_curCampaignId;


    public int CurCampaignId
    {
        get { return m_curCampaignId; }
        set { m_curCampaignId = value; }
    }

    public void Init()
    {
        // Slot keys are child indices 0..childCount-1. A child without CampaignGrayScale still
        // becomes a slot but gets no gray, color or depth entry. The children are read before
        // _loadRes adds its objects under the same parent, so those objects are not counted as
        // slots here.
        m_dicPosition = new Dictionary<int, Transform>();
        m_dicGrayScale = new Dictionary<int, float>();
        m_dicColor=new Dictionary<int, Color>();
        m_dicDepth = new Dictionary<int, float>();
        m_list = new List<CampaignComponent>();
        m_listLastLimit = new List<int>();
        m_listNextLimit = new List<int>();
        Transform tr = CameraMgr.Instance.OriginalSceneCamera.transform.Find("LevelSelectPoints");
        if (tr != null)
        {
            for (int i = 0; i < tr.childCount; i++)
            {
                Transform ct = tr.GetChild(i);
                m_dicPosition.Add(i, ct);
                CampaignGrayScale cs = ct.GetComponent<CampaignGrayScale>();
                if (cs)
                {
                    m_dicGrayScale.Add(i, cs.m_grayScale);
                    m_dicColor.Add(i, cs.m_color);
                    m_dicDepth.Add(i, cs.m_depth);
                }
                else
                {
                    Log.LogXy(ct.name + "not found CompaignGrayScale.cs");
                }
            }
        }
        _loadRes();
    }

    /// <summary>
    /// 实例化关卡为prefab是为了加载关卡UI。
    /// </summary>
    void _loadRes()
    {        
        // Counts from 1 to 9 get a leading zero (i = 3 gives LevelBoard_03.prefab), and larger
        // counts use plain numbers. Each object is set inactive right after Load is called on its
        // CampaignLC.
        if (m_prefabCount > 0 && m_prefabCount < 10)
        {
            for (int i = 1; i <= m_prefabCount; i++)
            {
                string strP = m_prefabPath + "0" + i + ".prefab";
                GameObject obj = new GameObject(strP);
                obj.transform.SetParent(CameraMgr.Instance.OriginalSceneCamera.transform.Find("LevelSelectPoints"));
                var temp = obj.AddComponent<CampaignLC>();
                temp.Load(strP, null, "default");
                obj.SetActive(false);
            }
        }
        else
        {
            for (int i = 1; i <= m_prefabCount; i++)
            {
                string strP = m_prefabPath + i + ".prefab";
                GameObject obj = new GameObject(strP);
                obj.transform.SetParent(CameraMgr.Instance.OriginalSceneCamera.transform.Find("LevelSelectPoints"));
                var temp = obj.AddComponent<CampaignLC>();
                temp.Load(strP, null, "default");
                obj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 初始化关卡位置
    /// </summary>
    public void initPosition()
    {
        //初始化遮罩(之前需要把遮罩动画复位)
        CameraMgr.Instance.SceneMask.SetActive(true);
        CameraMgr.Instance.SceneMask.GetComponent<Animator>().Play("Appear");

        // tempPos counts slots from 0, so the first m_selectPos slots are skipped and component 0
        // lands on slot 2. Sort ids step down by 3 from 4000: index 0 gets 4000 and index 1 gets
        // 3997. Placement stops when either slots or components run out.
        int tempPos = -1;
        int index = 0;
        foreach (var item in m_dicPosition)
        {
            tempPos ++;
            if (tempPos < m_selectPos)
            {
                continue;
            }
            if (index >= m_list.Count)
            {
                break;
            }
            Transform tr = item.Value;
            //排序Id
            CampaignComponent component = m_list[index];
            //NiuHead实际的Id
            int sortId = 4000 - index * 3;
            component.Init(tr, tempPos, sortId);
            index ++;
        }
        //计算下标边界，主要是隐藏部分和显示部分。
        for (int i = 0; i < m_list.Count; i++)
        {
            // With 7 slots and 3 components, the upper bounds are 6, 7, 8 and the lower bounds 0,
            // -1, -2; the sort below turns the lower bounds into -2, -1, 0.
            m_listNextLimit.Add(m_dicPosition.Count + i - 1);
            m_listLastLimit.Add(-i);
        }
        //因为我们是从最后向前倒着便利的，所以反过来
        m_listLastLimit.Sort((int a, int b) =>
        {
            if(a>b)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        });
    }

    /// <summary>
    /// 左移
    /// </summary>
    public void onNext()
    {
        // Returns without moving when all components fit on the slots from m_selectPos on and the
        // first already sits there, as with 3 components on 7 slots and m_list[0] at slot 2.
        if (m_list.Count <= m_dicPosition.Count - m_selectPos && m_list[0].m_pos == m_selectPos)
        {
            return;
        }
        //前面被隐藏的下标被清空，我们是从前往后变化，要保证如果前一个确定不动
        int i = 0;
        foreach (var item in m_list)
        {
            int pos = item.m_pos + 1;
            //防止一些不必要的动画出现
            pos = Mathf.Clamp(pos, m_listLastLimit[i], m_listNextLimit[i]);
            Transform tr = null;
            m_dicPosition.TryGetValue(pos,out tr);
            item.ToNext(tr, pos);
            i++;
        }
    }

    /// <summary>
    /// 右移
    /// </summary>
    public void onLast()
    {
        //如果第一个人已经是翻到后面的人了，就不在做任何操作
        if (m_list[0].m_pos==m_selectPos-m_list.Count+1)
        {
            return;
        }
        //前面被隐藏的下标被清空，我们是从前往后变化，要保证如果前一个确定不动
        int i = 0;
        foreach (var item in m_list)
        {
            int pos = item.m_pos - 1;
            //防止一些不必要的动画出现
            pos = Mathf.Clamp(pos, m_listLastLimit[i], m_listNextLimit[i]);
            Transform tr = null;
            m_dicPosition.TryGetValue(pos, out tr);
            item.ToNext(tr, pos);
            i++;
        }
    }

    /// <summary>
    /// 获取备选关卡Id
    /// </summary>
    /// <returns></returns>
    public int GetCampaignID()
    {
        // Int32.MaxValue comes back when no component sits on the selected slot.
        int tempId = Int32.MaxValue;
        for (int i = 0; i < m_list.Count; i++)
        {
            if (m_list[i].m_pos.Equals(m_selectPos))
            {
                tempId = m_list[i].GetCampaignId();
                break;
            }
        }
        return tempId;
    }

    /// <summary>
    /// 添加管理对象
    /// </summary>
    /// <param name="_component">NiuHeadComponent组件引用</param>
    public void addCampaign(CampaignComponent _component)
    {
        m_list.Add(_component);
        // Re-sorts ascending by m_sortId after each add; the comparer never returns 0, so
        // components with equal ids have no defined order.
        m_list.Sort((CampaignComponent a, CampaignComponent b) =>
        {
            if (a.m_sortId > b.m_sortId)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        });
    }

    /// <summary>
    /// 根据位置获取灰度值
    /// </summary>
    /// <param name="_pos">位置</param>
    /// <returns>灰度值</returns>
    public float GetGrayScale(int _pos)
    {
        float grayScale = 1;
        // TryGetValue writes the default value on a miss, so an unknown slot yields 0 rather than
        // the initial 1.
        m_dicGrayScale.TryGetValue(_pos,out grayScale);
        return grayScale;
    }
    public Color GetColor(int _pos)
    {
        Color grayScale;
        // An unknown slot yields the default Color, with all channels 0.
        m_dicColor.TryGetValue(_pos, out grayScale);
        return grayScale;
    }
    public float GetDepth(int _pos)
    {
        float _depth = 0f;
        m_dicDepth.TryGetValue(_pos, out _depth);
        return _depth;
    }
    public void Hide()
    {
        // Hides every registered component, then plays the mask's Disappear state, the counterpart
        // of Appear in initPosition.
        for (int i = 0; i < m_list.Count; i++)
        {
            m_list[i].Hide();
        }
        CameraMgr.Instance.SceneMask.GetComponent<Animator>().Play("Disappear");
    }
}
