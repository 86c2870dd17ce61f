/*
 * A persistent scene object that wires up the UI and 3D cameras and canvases on Awake, then serves
 * them through static members. Awake registers the scene cameras with CameraMgr and builds three
 * full-screen layers on the main canvas, each with a same-named twin on the front canvas. Static
 * helpers return those layers and card roots, and convert points between UI-camera, scene-camera,
 * screen, viewport and canvas-local space. The EnterFront variants move 3D objects onto
 * "Front3dLayer" and reparent UI objects under the front canvas, recording their original layer,
 * parent and sibling index in static dictionaries. ExitFront and HideFrontBlur restore from those
 * dictionaries and turn the blocker and blur off once nothing is left in front. All state is
 * static, so Awake must run before any other member is used.
 */
using System.Collections.Generic;
using Chronicle;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class UIRoot : MonoBehaviour {
    /// <summary>
    /// Set in the inspector; Awake looks up "UICamera", "3dCamera" and "FrontUICamera" under it,
    /// and a missing child makes Find return null and GetComponent throw.
    /// </summary>
    [SerializeField]
    Transform m_tsCamera;
    // 主摄像机跟随
    public static Camera m_uiMainCamera;

    // 最前面摄像机跟随
    public static Camera m_uiFrontCamera;

    /// <summary>
    /// Holds only the main-canvas layers made by onAddLayer; the front-canvas twins are never
    /// stored and are looked up by name with Find.
    /// </summary>
    static Dictionary<string, Transform> m_dicLayers = new Dictionary<string, Transform>();

    // root
    static Canvas m_uiRoot;

    // 切换到前面，将会用到的相关参数:
    static Dictionary<GameObject, int> m_dicChangeObject = new Dictionary<GameObject, int>();
    /// <summary>
    /// With m_dicChangeObject above (3D object to its original layer), these record what EnterFront
    /// changed so ExitFront can undo it; a key's presence also marks the object as currently in
    /// front.
    /// </summary>
    static Dictionary<GameObject, UIInfo> m_dicUIInfo = new Dictionary<GameObject, UIInfo>();
    // 隐藏对象
    static Dictionary<GameObject, int> m_dicHideObject = new Dictionary<GameObject, int>();
    static Canvas m_uiFrontCanvas;

    // 世界canvas，用于显示锋芒值
    static Canvas m_uiWorld;

    static Vector3 m_initPosition;
    static Quaternion m_initRotation;

    /// <summary>
    /// Order matters: the canvases must be assigned before onAddLayer runs, because it parents new
    /// objects under m_uiRoot and m_uiFrontCanvas.
    /// </summary>
    private void Awake() {
        Transform ts = this.transform;
        m_uiMainCamera = m_tsCamera.Find("UICamera").GetComponent<Camera>();
        var _3dMainCamera = m_tsCamera.Find("3dCamera").GetComponent<Camera>();

        // 这个地方显式的提早赋值，以免含有uiGo需要使用EventManager的脚本里，会在awake等存在，而打开界面往往又是调用脚本方法，导致事件接收错误。
        CameraMgr.Instance.OriginalSceneCamera = _3dMainCamera;

        // Front3DCamera is a child of the 3D scene camera, not of m_tsCamera.
        m_uiFrontCamera = m_tsCamera.Find("FrontUICamera").GetComponent<Camera>();
        var _3dFrontCamera = _3dMainCamera.transform.Find("Front3DCamera").GetComponent<Camera>();
        CameraMgr.Instance.FrontSceneCamera = _3dFrontCamera;


        m_uiRoot = ts.Find("Canvas").GetComponent<Canvas>();
        m_uiFrontCanvas = ts.Find("FrontCanvas").GetComponent<Canvas>();
        m_uiWorld = ts.Find("WorldCanvas").GetComponent<Canvas>();
        // Keeps this hierarchy alive across scene loads so the static references stay valid.
        DontDestroyOnLoad(gameObject);

        // create layers
        onAddLayer("_noticeLayer");
        // Layers are appended in this order, so under UGUI sibling drawing order _dialogLayer
        // draws above _viewLayer, which draws above _noticeLayer.
        onAddLayer("_viewLayer");
        onAddLayer("_dialogLayer");
        // Moved after the new layers so an existing "Setting" child keeps drawing above them.
        var setting = m_uiRoot.transform.Find("Setting");
        if (null != setting) {
            setting.SetAsLastSibling();
        }

        // Points the global event system at the one under this object.
        EventSystem.current = gameObject.GetComponentInChildren<EventSystem>();
    }

    /// <summary>
    /// Creates a stretched layer (anchors 0 to 1 with zero sizeDelta fill the parent) on the main
    /// canvas and a same-named twin on the front canvas that also carries a Button and Image.
    /// </summary>
    void onAddLayer(string _layerName) {
        GameObject go = new GameObject(_layerName);
        go.transform.SetParent(m_uiRoot.transform);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        RectTransform rect = go.AddComponent<RectTransform>();
        rect.anchorMin = Vector2.zero;
        rect.anchorMax = Vector2.one;
        rect.sizeDelta = Vector2.zero;
        // Remove before Add because Dictionary.Add throws on a duplicate key; a repeated name
        // replaces the entry but leaves the earlier GameObject in place.
        if (m_dicLayers.ContainsKey(_layerName))
            m_dicLayers.Remove(_layerName);
        m_dicLayers.Add(_layerName, go.transform);

        // 创建对应的前置层

        go = new GameObject(_layerName);
        // The twin keeps the same name so GetFrontViewLayer, GetFrontDialogLayer and the
        // EnterFront/ExitFront code can find it with Find.
        go.transform.SetParent(m_uiFrontCanvas.transform);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        rect = go.AddComponent<RectTransform>();
        rect.anchorMin = Vector2.zero;
        rect.anchorMax = Vector2.one;
        rect.sizeDelta = Vector2.zero;


        // The Image starts disabled; the EnterFront variants and ShowActionBlock enable it, and
        // ExitFront, HideActionBlock and HideFrontBlur's exits disable it, so the full-screen
        // graphic is only active while something is in front.
        var btn = go.AddComponent<Button>();
        var image = go.AddComponent<Image>();
        image.color = new Color(1, 1, 1, 0.00784314f);
        image.enabled = false;
        var frontRect = btn.GetComponent<RectTransform>();
        frontRect.anchorMin = Vector2.zero;
        frontRect.anchorMax = Vector2.one;
        frontRect.sizeDelta = Vector2.zero;
        // No transition, so pressing the layer changes nothing visually.
        btn.transition = Selectable.Transition.None;
        EventTriggerListener.Get(btn.gameObject).onClick = delegate (GameObject g) {
        };
    }

    // Canvas Layers
    public static Transform GetViewLayer() {
        // TryGetValue leaves ts null on a miss, so after logging the method returns null instead
        // of throwing; the dialog and notice getters below behave the same way.
        Transform ts;
        if (!m_dicLayers.TryGetValue("_viewLayer", out ts)) {
            Log.LogXy("Not found _viewLayer");
        }
        return ts;
    }

    public static Transform GetDialogLayer() {
        Transform ts;
        if (!m_dicLayers.TryGetValue("_dialogLayer", out ts)) {
            Log.LogXy("Not found _dialogLayer");
        }
        return ts;
    }

    public static Transform GetNoticeLayer() {
        Transform ts;
        if (!m_dicLayers.TryGetValue("_noticeLayer", out ts)) {
            Log.LogXy("Not found _noticeLayer");
        }
        return ts;
    }

    /// <summary>
    /// Lets callers check before the front-layer getters, which dereference m_uiFrontCanvas
    /// directly.
    /// </summary>
    public static bool HasFrontCanvas() {
        return m_uiFrontCanvas != null;
    }

    public static Transform GetFrontViewLayer() {
        return m_uiFrontCanvas.transform.Find("_viewLayer");
    }

    public static Transform GetFrontDialogLayer() {
        return m_uiFrontCanvas.transform.Find("_dialogLayer");
    }

    public static Transform GetWorldCanvasLayer() {
        return m_uiWorld.transform;
    }

    public static Transform GetCanvas() {
        return m_uiRoot.transform;
    }

    public static CanvasScaler GetCanvasScaler() {
        return m_uiRoot.GetComponent<CanvasScaler>();
    }


    /// <summary>
    /// GameObject.Find searches active objects by name or path on every call; if the object is
    /// absent or inactive it returns null and .transform throws.
    /// </summary>
    public static Transform GetCardRoot(bool isSelf) {
        return isSelf ? GetPlayerCardRoot() : GetEnemyCardRoot();
    }

    public static Transform GetPlayerCardRoot() {
        return GameObject.Find("PlayerCardRoot/PlayerCard").transform;
    }

    public static Transform GetEnemyCardRoot() {
        return GameObject.Find("EnemyCard").transform;
    }

    public static Transform GetBanPickCardRoot() {
        return GameObject.Find("BanPickCard02").transform;
    }

    /// <summary>
    /// The enemy side has no skill-position child here and returns the whole enemy card root.
    /// </summary>
    public static Transform GetSkillCardRoot(bool isSelf) {
        return isSelf ? GameObject.Find("PlayerCardRoot/PlayerCard/HeroSkillPos").transform : GetEnemyCardRoot();
    }

    // UGUI坐标 转换为 世界坐标
    public static Vector3 UIPositionToWorldPosition(Vector3 _vPos, float _z = 20.0f) {
        // The UI camera projects the point into viewport space (0 to 1), the depth is replaced by
        // _z, and the scene camera unprojects it; a point at screen centre becomes the world point
        // 20 units ahead of the scene camera on its centre ray.
        Vector3 vPos = m_uiMainCamera.WorldToViewportPoint(_vPos);
        vPos.z = _z;
        vPos = CameraMgr.Instance.SceneCamera.ViewportToWorldPoint(vPos);
        return vPos;
    }

    // 屏幕坐标 转换为 世界坐标
    public static Vector3 ScreenPointToWorldPoint(Vector3 _vPos, float _z = 20.0f) {
        // Same path as UIPositionToWorldPosition, but starting from pixel coordinates read through
        // the UI camera.
        Vector3 vPos = m_uiMainCamera.ScreenToViewportPoint(_vPos);
        vPos.z = _z;
        return CameraMgr.Instance.SceneCamera.ViewportToWorldPoint(vPos);
    }

    // 世界坐标 转 屏幕坐标
    public static Vector3 WorldPointToScreenPoint(Vector3 _vPos) {
        Vector3 vPos = CameraMgr.Instance.SceneCamera.WorldToViewportPoint(_vPos);
        // Depth is zeroed so the screen point carries no distance.
        vPos.z = 0;
        return m_uiMainCamera.ViewportToScreenPoint(vPos);
    }

    // 本地坐标
    public static Vector3 WorldToLocal(Transform tran) {
        // The viewport z from the scene camera (distance from it) is reused as the depth in front
        // of the UI camera before converting into root-canvas local space.
        Vector3 vPos = CameraMgr.Instance.SceneCamera.WorldToViewportPoint(tran.position);
        vPos = m_uiMainCamera.ViewportToWorldPoint(vPos);
        vPos = WorldToLocal(vPos);
        return vPos;
    }

    // 世界坐标 转 本地坐标
    public static Vector3 WorldToLocal(Vector3 _vPos) {
        // 世界 转 本地
        Vector3 pos = m_uiRoot.transform.InverseTransformPoint(_vPos);
        return pos;
    }

    // 视口坐标 转 屏幕坐标
    public static Vector3 ViewToScreen(Vector3 _vPos) {
        return m_uiMainCamera.ViewportToScreenPoint(_vPos);
    }

    // 本地坐标
    public static Vector3 ScreenToLocal(Vector3 _sPos) {
        // 屏幕坐标(左下角为原点(0, 0))---->UI坐标
        Vector2 localPosition = Vector2.zero;
        // The result is relative to the root canvas's rect; the Vector2 widens to a Vector3 with z
        // of 0, and the method's bool result is ignored.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_uiRoot.transform as RectTransform, _sPos, m_uiRoot.worldCamera, out localPosition);
        return localPosition;
    }

    // 是否高斯模糊
    public static void BlurEnabled() {
        // Blur is optional here; EnterFront, ExitFront, HideActionBlock, HideFrontBlur and
        // IsBlured call the component without a null check, so they require it on the UI camera.
        var blur = m_uiMainCamera.GetComponent<BlurOptimized>();
        if (null != blur) {
            blur.enabled = true;
        }
    }

    public static void BlurDisabled() {
        var blur = m_uiMainCamera.GetComponent<BlurOptimized>();
        if (null != blur) {
            blur.enabled = false;
        }
    }

    public static void ResetCullingMask() {
        // nothing
    }

    // 隐藏3d换到前面，uiGo未唯一一个界面，ScroolView无效 推荐：一个前台界面通一组3dgo一组
    public static void EnterFront(GameObject _3dGo, GameObject _uiGo = null, bool _isBlur = false) {
        // Only a newly recorded object is changed: a repeat call for the same object returns false
        // and skips the layer move, the blocker and the blur. With the default needMask it is also
        // counted in m_dicHideObject.
        if (null != _3dGo) {
            if (AddDicChangeObject(_3dGo, _isBlur)) {
                ShiftLayer.SetLayer(_3dGo, LayerMask.NameToLayer("Front3dLayer"));

                Transform viewLayerTran = m_uiFrontCanvas.transform.Find("_viewLayer");
                viewLayerTran.gameObject.GetComponent<Image>().enabled = true;

                var collider = CameraMgr.Instance.FrontSceneCamera.GetComponentInChildren<MeshCollider>();
                collider.enabled = true;

                if (_isBlur) {
                    var blur = m_uiMainCamera.GetComponent<BlurOptimized>();
                    blur.enabled = true;
                }
            }
        }
        if (null != _uiGo) {
            UIInfo info = null;
            // The UI object keeps its old sibling index under the front _viewLayer, e.g. index 3
            // under its original parent is asked for index 3 there; its original parent and index
            // are restored by ExitFront.
            if (AddDicUIInfo(_uiGo, out info)) {
                // 同样也需要做UI上的设置
                Transform viewLayerTran = m_uiFrontCanvas.transform.Find("_viewLayer");
                viewLayerTran.gameObject.GetComponent<Image>().enabled = true;

                _uiGo.transform.SetParent(viewLayerTran);
                _uiGo.transform.SetSiblingIndex(info.SiblingIndex);

                var collider = CameraMgr.Instance.FrontSceneCamera.GetComponentInChildren<MeshCollider>();
                collider.enabled = true;
                if (_isBlur) {
                    var blur = m_uiMainCamera.GetComponent<BlurOptimized>();
                    blur.enabled = true;
                }
            }
        }

    }

    // 支持点击事件
    public static void EnterFront(GameObject _3dGo, GameObject _uiGo, bool _isBlur, LuaTable _tb, LuaFunction _func, LuaTable _arg) {
        // Same as the overload above, plus the Lua callback stored on a ClickFrontMask beside the
        // collider; an existing mask is reused, so a later call overwrites the previous callback,
        // and only when the 3D object is newly recorded.
        if (null != _3dGo) {
            if (AddDicChangeObject(_3dGo, _isBlur)) {
                ShiftLayer.SetLayer(_3dGo, LayerMask.NameToLayer("Front3dLayer"));

                Transform viewLayerTran = m_uiFrontCanvas.transform.Find("_viewLayer");
                viewLayerTran.gameObject.GetComponent<Image>().enabled = true;

                var collider = CameraMgr.Instance.FrontSceneCamera.GetComponentInChildren<MeshCollider>();
                collider.enabled = true;
                var mask = collider.GetComponent<ClickFrontMask>();
                if (null == mask) {
                    mask = collider.gameObject.AddComponent<ClickFrontMask>();
                }
                mask.Func = _func;
                mask.Table = _tb;
                mask.Arg = _arg;

                if (_isBlur) {
                    var blur = m_uiMainCamera.GetComponent<BlurOptimized>();
                    blur.enabled = true;
                }
            }
        }
        if (null != _uiGo) {
            UIInfo info = null;
            if (AddDicUIInfo(_uiGo, out info)) {
                // 同样也需要做UI上的设置
                Transform viewLayerTran = m_uiFrontCanvas.transform.Find("_viewLayer");
                viewLayerTran.gameObject.GetComponent<Image>().enabled = true;

                _uiGo.transform.SetParent(viewLayerTran);
                _uiGo.transform.SetSiblingIndex(info.SiblingIndex);

                var collider = CameraMgr.Instance.FrontSceneCamera.GetComponentInChildren<MeshCollider>();
                collider.enabled = true;
                if (_isBlur) {
                    var blur = m_uiMainCamera.GetComponent<BlurOptimized>();
                    blur.enabled = true;
                }
            }
        }

    }

    /// <summary>
    /// Throws if the UI camera has no BlurOptimized component.
    /// </summary>
    public static bool IsBlured() {
        return m_uiMainCamera.GetComponent<BlurOptimized>().enabled;
    }

    // 新的功能 不弄隐藏和UI替换
    // 新的功能 可以选择是否开mask
    public static void EnterFront_Ext(GameObject _3dGo, GameObject _uiGo, bool _isBlur, bool needMask = true) {
        // With needMask false the object is not counted in m_dicHideObject and the collider is
        // left alone, so ExitFront can drop the collider while this object stays in front.
        if (null != _3dGo) {
            if (AddDicChangeObject(_3dGo, _isBlur, needMask)) {
                ShiftLayer.SetLayer(_3dGo, LayerMask.NameToLayer("Front3dLayer"));

                Transform viewLayerTran = m_uiFrontCanvas.transform.Find("_viewLayer");
                viewLayerTran.gameObject.GetComponent<Image>().enabled = true;
                if (needMask) {
                    var collider = CameraMgr.Instance.FrontSceneCamera.GetComponentInChildren<MeshCollider>();
                    collider.enabled = true;
                }

                if (_isBlur) {
                    var blur = m_uiMainCamera.GetComponent<BlurOptimized>();
                    blur.enabled = true;
                }
            }
        }
        if (null != _uiGo) {
            UIInfo info = null;
            // Unlike EnterFront, the UI object goes under the front _dialogLayer, and its collider
            // is enabled regardless of needMask.
            if (AddDicUIInfo(_uiGo, out info)) {
                // 同样也需要做UI上的设置
                Transform viewLayerTran = m_uiFrontCanvas.transform.Find("_dialogLayer");
                viewLayerTran.gameObject.GetComponent<Image>().enabled = true;

                _uiGo.transform.SetParent(viewLayerTran);
                _uiGo.transform.SetSiblingIndex(info.SiblingIndex);

                var collider = CameraMgr.Instance.FrontSceneCamera.GetComponentInChildren<MeshCollider>();
                collider.enabled = true;
                if (_isBlur) {
                    var blur = m_uiMainCamera.GetComponent<BlurOptimized>();
                    blur.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Unknown objects are ignored by the Remove helpers, but the count checks still run. Example:
    /// A entered with needMask false, B with true; exiting B empties m_dicHideObject, so the
    /// collider turns off, while A remains in m_dicChangeObject and keeps the images and blur on.
    /// </summary>
    public static void ExitFront(GameObject _3dGo, GameObject _uiGo = null) {
        if (null != _3dGo) {
            RemoveDicChangeObject(_3dGo);
        }
        if (null != _uiGo) {
            RemoveDicUIInfo(_uiGo);
        }
        // 自身没有需要触发屏蔽的3d物体 和 其他非屏蔽UI 关闭屏蔽
        if (m_dicHideObject.Count == 0 && m_dicUIInfo.Count == 0) {
            var collider = CameraMgr.Instance.FrontSceneCamera.GetComponentInChildren<MeshCollider>();
            collider.enabled = false;
        }
        // 自身没有需要模糊的3d物体和UI和其他正处于正常工作的物体 则 去除模糊 去除视野及弹窗部分点击屏蔽
        if (m_dicChangeObject.Count == 0 && m_dicUIInfo.Count == 0) {
            Transform viewLayerTran = m_uiFrontCanvas.transform.Find("_viewLayer");
            viewLayerTran.gameObject.GetComponent<Image>().enabled = false;
            Transform dialogLayerTran = m_uiFrontCanvas.transform.Find("_dialogLayer");
            dialogLayerTran.gameObject.GetComponent<Image>().enabled = false;

            var blur = m_uiMainCamera.GetComponent<BlurOptimized>();
            blur.enabled = false;
        }
    }

    /// <summary>
    /// Leaves the dictionaries untouched, so the next ExitFront that finds them empty turns this
    /// blocker off again.
    /// </summary>
    public static void ShowActionBlock() {
        var collider = CameraMgr.Instance.FrontSceneCamera.GetComponentInChildren<MeshCollider>();
        collider.enabled = true;
        Transform viewLayerTran = m_uiFrontCanvas.transform.Find("_viewLayer");
        viewLayerTran.gameObject.GetComponent<Image>().enabled = true;
    }

    /// <summary>
    /// Turns the blocker, images and blur off unconditionally; recorded objects stay on
    /// Front3dLayer and under the front canvas until ExitFront.
    /// </summary>
    public static void HideActionBlock() {
        {
            var collider = CameraMgr.Instance.FrontSceneCamera.GetComponentInChildren<MeshCollider>();
            collider.enabled = false;

            Transform viewLayerTran = m_uiFrontCanvas.transform.Find("_viewLayer");
            viewLayerTran.gameObject.GetComponent<Image>().enabled = false;

            Transform dialogLayerTran = m_uiFrontCanvas.transform.Find("_dialogLayer");
            dialogLayerTran.gameObject.GetComponent<Image>().enabled = false;

            var blur = m_uiMainCamera.GetComponent<BlurOptimized>();
            blur.enabled = false;
        }
    }

    /// <summary>
    /// Keys are copied first because ExitFront removes entries, and changing a Dictionary while
    /// enumerating it throws InvalidOperationException.
    /// </summary>
    public static void HideFrontBlur() {
        List<GameObject> changeObject = new List<GameObject>();
        List<GameObject> uiInfo = new List<GameObject>();
        foreach (var key in m_dicChangeObject.Keys) {
            changeObject.Add(key);
        }

        foreach (var key in m_dicUIInfo.Keys) {
            uiInfo.Add(key);
        }

        for (int i = 0; i < changeObject.Count; i++) {
            ExitFront(changeObject[i], null);
        }

        for (int i = 0; i < uiInfo.Count; i++) {
            ExitFront(null, uiInfo[i]);
        }
        // The dictionaries are cleared and the blur and collider turned off even though the
        // ExitFront calls above already did most of this.
        m_dicChangeObject.Clear();
        m_dicUIInfo.Clear();
        m_dicHideObject.Clear();
        var blur = m_uiMainCamera.GetComponent<BlurOptimized>();
        blur.enabled = false;

        var collider = CameraMgr.Instance.FrontSceneCamera.GetComponentInChildren<MeshCollider>();
        collider.enabled = false;
    }

    /// <summary>
    /// Records the original layer before the caller moves the object; a duplicate logs, returns
    /// false and leaves all state as it was.
    /// </summary>
    static bool AddDicChangeObject(GameObject _3dGo, bool _isBlur, bool needMask = true) {
        int layer;
        if (m_dicChangeObject.TryGetValue(_3dGo, out layer)) {
            Debug.Log(_3dGo.name + " exist");
            return false;
        }

        m_dicChangeObject[_3dGo] = _3dGo.gameObject.layer;
        if (needMask) {
            m_dicHideObject[_3dGo] = _3dGo.gameObject.layer;
        }
        return true;
    }

    /// <summary>
    /// Puts back the saved layer; an object that was never recorded is left on whatever layer it
    /// has.
    /// </summary>
    static void RemoveDicChangeObject(GameObject _3dGo) {
        int layer = 0;
        if (m_dicChangeObject.TryGetValue(_3dGo, out layer)) {
            ShiftLayer.SetLayer(_3dGo, layer);
            m_dicChangeObject.Remove(_3dGo);
        }

        if (m_dicHideObject.TryGetValue(_3dGo, out layer)) {
            m_dicHideObject.Remove(_3dGo);
        }
    }

    /// <summary>
    /// On a duplicate, info is the existing record and false is returned; callers then do nothing
    /// with it.
    /// </summary>
    static bool AddDicUIInfo(GameObject _uiGo, out UIInfo info) {
        if (m_dicUIInfo.TryGetValue(_uiGo, out info)) {
            Debug.Log(_uiGo.name + " exist");
            return false;
        }

        info = new UIInfo();
        info.SiblingIndex = _uiGo.transform.GetSiblingIndex();
        info.Parent = _uiGo.transform.parent;
        m_dicUIInfo.Add(_uiGo, info);
        return true;
    }

    static void RemoveDicUIInfo(GameObject _uiGo) {
        UIInfo info = null;
        if (m_dicUIInfo.TryGetValue(_uiGo, out info)) {
            // Parent is restored before the sibling index, since the index is relative to the
            // parent.
            _uiGo.transform.SetParent(info.Parent);
            _uiGo.transform.SetSiblingIndex(info.SiblingIndex);
            m_dicUIInfo.Remove(_uiGo);
        }
    }

    // 视频与3d镜头始终处于同步 根据当前镜头的视效状态，刷新视频播放中的特效状态
    public static void ResumeVideo() {
        // "vc" is looked for beside the root canvas under their shared parent; if it or a
        // VideoComponent under it is missing, nothing happens.
        var videoParen = m_uiRoot.transform.parent.Find("vc");
        if (null != videoParen) {
            var video = videoParen.GetComponentInChildren<VideoComponent>();
            if (null != video) {
                video.onResume();
            }
        }
    }
}

/// <summary>
/// Holds the parent and sibling index captured by AddDicUIInfo so RemoveDicUIInfo can put a UI
/// object back; defaults are null and 0.
/// </summary>
public class UIInfo {
    Transform m_tsParent = null;

    public Transform Parent {
        get { return m_tsParent; }
        set { m_tsParent = value; }
    }

    int m_siblingIndex = 0;

    public int SiblingIndex {
        get { return m_siblingIndex; }
        set { m_siblingIndex = value; }
    }
}
