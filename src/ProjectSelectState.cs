/*
 * Game state that switches scene input to collection mode and loads the Stage_Book prefab on
 * entry. Once the prefab has loaded, it finds the book anchors, turns the page to 3001, moves the
 * camera to index 3, and only then calls the Lua InSelectState hook with the stored callback.
 * InAction is the entry that carries a callback; In uses whatever m_lccb already holds. Out
 * destroys the loader object and clears the callback. LookAtBook and BookReverse save and restore
 * the scene camera pose.
 */
using UnityEngine;
using LuaInterface;
using Chronicle;
public class ProjectSelectState : BaseState
{
    public GameObject leftAnchor;
    public GameObject rightAnchor;
    public GameObject book;
    public GameObject bookParent;

    const float aspect1 = 4.0f / 3.0f;

    const string BookPath = "UI/prefab/CardCollection/Stage_Book.prefab";
    const string BookName = "Stage_Book";
    const string LoaderName = "BookLoader";

    GameObject bookLoader;

    /// <summary>
    /// Passed to Lua at the end of the entry sequence. Set by InAction and cleared by Out, so an In
    /// that follows an Out passes null.
    /// </summary>
    LCCB m_lccb;

    private Vector3 originPos = Vector3.zero;
    private Vector3 originForward = Vector3.zero;
    private Quaternion originRotation = Quaternion.Euler(Vector3.zero);
    private float originFOV;

    public ProjectSelectState()
    {
        m_iKey = EGameState.eSelectState;
    }

    public override void In()
    {
        SceneInputMgr.Instance.SwitchInputMode(ESceneInputMode.ECollection);
        SceneInputMgr.Instance.Enable = true;
        LoadBookComponents();
    }

    public override void InAction(LCCB lccb = null)
    {
        SceneInputMgr.Instance.SwitchInputMode(ESceneInputMode.ECollection);
        SceneInputMgr.Instance.Enable = true;

        // Stored before loading starts, because the load callback reads it only later.
        m_lccb = lccb;
        LoadBookComponents();
    }

    public override void Out()
    {
        // Destroying the loader GameObject also destroys its load component.
        UnityEngine.Object.Destroy(bookLoader);
        m_lccb = null;
        Singleton<LuaManager>.GetInstance().CallFunction("StateManager.OutSelectState");
        Singleton<ResourceManager>.GetInstance().ClearUnuseCache();
    }

    private void LoadBookComponents()
    {
        bookLoader = new GameObject(LoaderName);
        FKGuideLoadComponent loader = bookLoader.AddComponent<FKGuideLoadComponent>();
        loader.NeedFront = false;
        loader.Load(BookPath, typeof(GameObject), BookName);
        // Runs once the book prefab has loaded. Init comes first so the anchor fields are set
        // before the page turn, which leads to the camera move and then the Lua hook.
        System.Action<object> callback = delegate (object o)
        {
            Init();
            System.Action afterCameraMove = delegate ()
            {
                Singleton<LuaManager>.GetInstance().CallFunction("StateManager.InSelectState", m_lccb);
            };
            LCCB lccb = new LCCB(delegate ()
            {
                Chronicle.CameraMgr.Instance.MoveCamera(3, afterCameraMove); // 摄像机切换
            });
            Singleton<PageManager>.GetInstance().R2L(3001, lccb);
        };
        loader.SetCallback(BookName, callback);
    }

    private void Init()
    {
        // Paths are searched from the Stage_Book object. A field stays null if its object is
        // absent.
        leftAnchor = GameObject.Find(BookName + "/LeftTop");
        rightAnchor = GameObject.Find(BookName + "/Right");
        book = GameObject.Find(BookName);
        bookParent = GameObject.Find("Stage_Book02");
    }

    public void LookAtBook()
    {
        // Saves the world pose so BookReverse can restore it. Calling BookReverse first would
        // restore the initial zero position and identity rotation.
        originPos = Chronicle.CameraMgr.Instance.SceneCamera.transform.position;
        originForward = Chronicle.CameraMgr.Instance.SceneCamera.transform.forward;
        originRotation = Chronicle.CameraMgr.Instance.SceneCamera.transform.rotation;
        // A 90 degree rotation around x points the camera straight down from a fixed local
        // position.
        Chronicle.CameraMgr.Instance.SceneCamera.transform.localPosition = new Vector3(15, 110f, -2f);
        Chronicle.CameraMgr.Instance.SceneCamera.transform.localRotation = Quaternion.Euler(new Vector3(90f, 0f, 0f));
    }

    public void BookReverse()
    {
        Camera cam = Chronicle.CameraMgr.Instance.SceneCamera;
        cam.transform.position = originPos;
        cam.transform.rotation = originRotation;
    }
}
