/*
 * Drives startup from the logo through the resource hot update to loading the online scene.
 * OnLogoFinish checks connectivity, hands this instance's methods to BaseVersionManager as
 * callbacks and starts the update; while s_State is HotUpdate, Update feeds download progress to
 * the loading view. The finish paths reach OnHotUpdateFinish, which enables ProjectMain and loads
 * OnLine additively. The sceneLoaded handler then hides book props and plays the loading
 * animation, and when it ends unloads the login scene and switches the game state. Awake must run
 * before OnLogoFinish, because the static methods reach instance callbacks through s_PL.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Chronicle;

public class ProjectLogin : BaseLogin
{
    /// <summary>
    /// Holds the last instance that ran Awake. The static OnLogoFinish uses it to pass instance
    /// methods to the version manager, so it stays null until Awake runs.
    /// </summary>
    private static ProjectLogin s_PL = null;

    /// <summary>
    /// Read by Update: only HotUpdate produces progress output, and the LoadingScene branch does
    /// nothing.
    /// </summary>
    public static ProjectLoginState s_State = ProjectLoginState.Login;

    public static string s_OkText = "OK";

    public enum ProjectLoginState
    {
        Login,
        HotUpdate,
        LoadingScene,
    }

    public override void Awake()
    {
        base.Awake();
        // Subscribed here and removed in OnDestroy, so a destroyed instance is not called on later
        // scene loads.
        SceneManager.sceneLoaded += OnLoadedScene;
        s_PL = this;
        s_State = ProjectLoginState.Login;
        // Keeps the device screen awake through downloads and loading.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnLoadedScene;
    }

    public static void OnLogoFinish()
    {
        UILoadView.g_instance.onShow();
        // With no connection at all, the flow stops here: the network-failure dialog is shown and
        // s_State stays Login, so Update reports no progress.
        if (!_hasInternet())
        {
            UILogoView.g_instance.m_netFailed.onShow();
            return;
        }
        // Switching to HotUpdate makes Update poll download progress from now on.
        s_State = ProjectLoginState.HotUpdate;
        // All seven callbacks are assigned before StartHotUpdate, so every one is in place when
        // the manager reports its first event.
        SingletonComponent<BaseVersionManager>.GetInstance().m_LHUStartFun = s_PL.LHUStartFun;
        SingletonComponent<BaseVersionManager>.GetInstance().m_LHUFinishFun = s_PL.LHUFinishFun;
        SingletonComponent<BaseVersionManager>.GetInstance().m_BVChangeFun = s_PL.BVChangeFun;
        SingletonComponent<BaseVersionManager>.GetInstance().m_NoUpdateFun = s_PL.NoUpdateFun;
        SingletonComponent<BaseVersionManager>.GetInstance().m_HUStartFun = s_PL.HUStartFun;
        SingletonComponent<BaseVersionManager>.GetInstance().m_HUFinishFun = s_PL.HUFinishFun;
        SingletonComponent<BaseVersionManager>.GetInstance().m_HUFailFun = s_PL.HUFailFun;
        SingletonComponent<BaseVersionManager>.GetInstance().StartHotUpdate(BaseVersionManager.GetVersionUrl());
        UILoadView.g_instance.onSetUpdateDesc(1);
        UILoadView.g_instance.isShowProgress(true);
    }

    public static void OnHotUpdateFinish()
    {
        // Expects a GameObject named Logic that carries ProjectMain; enabling the component lets
        // Unity start calling its per-frame methods.
        var obj = GameObject.Find("Logic");
        var c = obj.GetComponent<ProjectMain>();
        c.enabled = true;
        UILoadView.g_instance.isShowHoldOn(true);
        UILoadView.g_instance.onSetUpdateDesc(2);
        // Loaded additively, so the login scene stays until the animation callback in
        // OnLoadedScene unloads it.
        SceneManager.LoadSceneAsync("OnLine", LoadSceneMode.Additive);
        Application.runInBackground = false;
    }

    public void Update()
    {
        if (s_State == ProjectLoginState.HotUpdate)
        {
            int maxCount = SingletonComponent<BaseVersionManager>.GetInstance().GetMaxFileCount();
            // A zero file count is shown as empty progress, and checking for it first avoids
            // dividing by zero below.
            if (maxCount == 0)
            {
                UILoadView.g_instance.onSetProgress(0, 0, false);
            }
            else
            {
                int sizeCount = SingletonComponent<BaseVersionManager>.GetInstance().GetHasDownLoadCount();
                float sizeBytes = SingletonComponent<BaseVersionManager>.GetInstance().GetHasDownLoadBytes();
                // Progress is the fraction of files done, passed along with the downloaded byte
                // total. For example, 30 of 120 files gives 0.25.
                UILoadView.g_instance.onSetProgress(sizeCount / (float)maxCount, sizeBytes, true);
            }
        }
        else if (s_State == ProjectLoginState.LoadingScene) // 这里没有做具体的加载进度和播放模式字段依赖
        {
        }
    }

    public void OnLoadedScene(Scene _scene, LoadSceneMode _mode)
    {
        // The kcbx scene needs no handling; only OnLine is set up.
        if (_scene.name == "kcbx")
        {
        }
        else if (_scene.name == "OnLine")
        {
            // The book props are siblings of the animated book object, so they are found through
            // its parent and hidden before the opening animation plays.
            Transform animRoot = Chronicle.Utils.GetOnlineBookObj();
            if (null != animRoot)
            {
                Transform trans = animRoot.parent.Find("SM_Stage_Book04");
                trans.gameObject.SetActive(false);
                animRoot.parent.Find("SM_Stage_Page01").gameObject.SetActive(false);
                animRoot.parent.Find("SM_Stage_Page02").gameObject.SetActive(false);
                animRoot.parent.Find("SM_Stage_Page03").gameObject.SetActive(false);
                animRoot.parent.Find("SM_Stage_Page04").gameObject.SetActive(false);
                // FX_PanZi
                animRoot.parent.Find("FX_PanZi").gameObject.SetActive(false);
            }
            
            Animator am = Chronicle.CameraMgr.Instance.OriginalSceneCamera.transform.Find("FX_Bookopen_Login_CameraMask")
                .GetComponent<Animator>();
            am.gameObject.SetActive(false);
            // Runs when the loading view's animation completes. Only then is the login scene
            // unloaded, the online scene shown, the next game state entered and the Bookopen clip
            // started on the book object captured above.
            UILoadView.g_instance.onPlayAnim(delegate()
            {
                SceneManager.UnloadSceneAsync("loginScene");
                Scene s = SceneManager.GetSceneByName("OnLine");
                UtilityFun.ShowScene(s);
                Animator a = animRoot.GetComponent<Animator>();
                _changeGameState();
                a.Play("Bookopen");
            });

            // Makes sure the anchor has a UIDungeonsAnchor, adding one if it is missing, and
            // publishes it through Chronicle.Utils.
            GameObject dungeonsAnchorObj = Chronicle.CameraMgr.Instance.OriginalSceneCamera.transform.Find("DungeonsAnchor").gameObject;
            if(dungeonsAnchorObj != null)
            {
                UIDungeonsAnchor dungeonsAnchorctrl = dungeonsAnchorObj.GetComponent<UIDungeonsAnchor>();
                if(dungeonsAnchorctrl == null)
                {
                    dungeonsAnchorctrl = dungeonsAnchorObj.AddComponent<UIDungeonsAnchor>();
                }
                Chronicle.Utils.DungeonsAnchor = dungeonsAnchorctrl;
            }
            
        }
    }

    /// <summary>
    /// Hides the same book and page props as the OnLine branch of OnLoadedScene, but plays Bookopen
    /// at once instead of after the loading animation.
    /// </summary>
    private void _playBookAnim()
    {
        Transform bookObj = Chronicle.Utils.GetOnlineBookObj();
        if (null != bookObj)
        {
            Transform trans = bookObj.parent.Find("SM_Stage_Book04");
            trans.gameObject.SetActive(false);
            bookObj.parent.Find("SM_Stage_Page01").gameObject.SetActive(false);
            bookObj.parent.Find("SM_Stage_Page02").gameObject.SetActive(false);
            bookObj.parent.Find("SM_Stage_Page03").gameObject.SetActive(false);
            bookObj.parent.Find("SM_Stage_Page04").gameObject.SetActive(false);

            Animator a = bookObj.GetComponent<Animator>();
            a.Play("Bookopen");
        }
    }

    private void _changeGameState()
    {
        // Networked play goes to the login state; single play goes straight to the play state.
        if (!GameMain.g_instance.m_SinglePlay)
        {
            Singleton<StateManager>.GetInstance().ChangeToState(EGameState.eLoginState);
        }
        else
        {
            Singleton<StateManager>.GetInstance().ChangeToState(EGameState.ePlayState);
        }
    }

    public void LHUStartFun()
    {
        // _isWifi is true only on carrier data. In that case hot update is disallowed and the
        // m_isWifi dialog is shown; any other reachability allows it.
        if (_isWifi())
        {
            SingletonComponent<BaseVersionManager>.GetInstance().m_bCanUseHotUpdate = false;
            UILogoView.g_instance.m_isWifi.onShow();
        }
        else
        {
            SingletonComponent<BaseVersionManager>.GetInstance().m_bCanUseHotUpdate = true;
        }
        UILoadView.g_instance.isShowProgress(true);
    }

    public void LHUFinishFun()
    {
        UILoadView.g_instance.isShowProgress(false);
    }

    public void BVChangeFun()
    {
        UILogoView.g_instance.m_updateClient.onShow();
    }

    public void NoUpdateFun()
    {
        // With nothing to update, the flow goes straight on to loading the online scene.
        OnHotUpdateFinish();
    }

    /// <summary>
    /// Same handling as LHUStartFun, applied to the hot update start event.
    /// </summary>
    public void HUStartFun()
    {
        if (_isWifi())
        {
            SingletonComponent<BaseVersionManager>.GetInstance().m_bCanUseHotUpdate = false;
            UILogoView.g_instance.m_isWifi.onShow();
        }
        else
        {
            SingletonComponent<BaseVersionManager>.GetInstance().m_bCanUseHotUpdate = true;
        }
        UILoadView.g_instance.isShowProgress(true);
    }

    public void HUFinishFun()
    {
        // Scene loading starts first, then the view switches from progress to hold-on and shows
        // the repair button.
        OnHotUpdateFinish();
        UILoadView.g_instance.isShowProgress(false);
        UILoadView.g_instance.isShowHoldOn(true);
        UILoadView.g_instance.m_btnRepair.gameObject.SetActive(true);
    }

    public void HUFailFun()
    {
        UILogoView.g_instance.m_netFailed.onShow();
    }

    private static bool _hasInternet()
    {
        // Only NotReachable counts as offline; carrier data and local network both count as
        // connected.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        return true;
    }

    private static bool _isWifi()
    {
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Hides all five logo-view dialogs, whichever of them are open.
    /// </summary>
    public void onCloseAllDialog()
    {
        UILogoView.g_instance.m_netFailed.onHide();
        UILogoView.g_instance.m_isWifi.onHide();
        UILogoView.g_instance.m_serverMaintain.onHide();
        UILogoView.g_instance.m_updateClient.onHide();
        UILogoView.g_instance.m_updateRes.onHide();
    }
}
