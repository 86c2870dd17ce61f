/*
 * Shows a click effect at each left mouse press. Start loads the effect prefab, and
 * OnLoadedGameObject keeps it when the load name matches. Update then spawns a copy on the front
 * UI layer at the pointer and destroys it after one second. Presses made before the prefab loads
 * or before a front canvas exists spawn nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using Chronicle;

class ScreenClickAnim : LoadComponent
{
    static string s_EffName = "ScreenClickAnim";

    GameObject m_EffObj;
    Dictionary<GameObject, float> m_DicArrowGo = new Dictionary<GameObject, float>();
    Vector3 m_point;
    bool initOffSet;
    float xOffSet = 1;
    float yOffSet = 1;
    
    /// <summary>
    /// 初始化加载
    /// </summary>
    public void Start()
    {
        Load("Effect/prefab/Ui/FX_TongYongDianJi.prefab", typeof(GameObject), s_EffName);
    }

    /// <summary>
    /// 释放
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// 监听鼠标事件,
    /// 特效动画由Animator控制其播放的
    /// </summary>
    public void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if(!initOffSet && UIRoot.HasFrontCanvas())
            {
                RectTransform ct =  (UIRoot.GetFrontViewLayer() as RectTransform);
                // Scale from screen pixels to canvas units, computed only once. For example, a
                // 1920-wide canvas on a 960-pixel screen gives 2.
                xOffSet = (float)ct.rect.width / Screen.width;
                yOffSet = (float)ct.rect.height / Screen.height;
                initOffSet = true;
            }
            if (m_EffObj != null && initOffSet)
            {
                // Positions are measured from the screen centre. On that 960-pixel screen with
                // scale 2, a press at x 720 gives (720 - 480) * 2 = 480.
                m_point = new Vector3((Input.mousePosition.x-Screen.width/2) * xOffSet, (Input.mousePosition.y-Screen.height/2) * yOffSet, 4);
                GameObject pInstance = (GameObject)GameObject.Instantiate(m_EffObj);
                pInstance.transform.SetParent(UIRoot.GetFrontViewLayer(), false);
                pInstance.transform.localPosition = m_point;
                Destroy(pInstance, 1f);
            }
        }   
    }

    public override void OnLoadedGameObject(GameObject obj, string file, string name)
    {
        base.OnLoadedGameObject(obj, file, name);
        // Only the load requested under s_EffName is kept as the effect template.
        if (s_EffName == name)
        {
            m_EffObj = obj;
        }
    }
}
