using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The start: ProjectMain's boot through the player loop, the state machine, the hot-update check of the login flow.
/// </summary>
public class StartTests
{
    // Appended to a copy of the shipped entry script: records OnSetGameGenre and the Lua calls of the states.
    const string TestLua = @"
calls = ''
function Rec(s) calls = calls .. s .. ';' end
function OnSetGameGenre(single) genre = single end
StateManager = StateManager or {}
for _, n in ipairs({'InLoginState', 'OutLoginState', 'InMatchingState', 'OutMatchingState', 'InPlayState', 'OutPlayState'}) do
    StateManager[n] = function() Rec(n) end
end
";

    /// <summary>
    /// Folder of the patched copy of the data. The first Boot in the process makes it and every
    /// later Boot reuses it, so the copy and the append to Main.bytes happen once.
    /// </summary>
    static string s_assets;

    /// <summary>
    /// A state under the eVersionState key whose In, Update and Out call Rec from TestLua, so its
    /// steps land in the same calls string as the Lua states' steps.
    /// </summary>
    class RecordState : BaseState
    {
        public RecordState() { m_iKey = EGameState.eVersionState; }
        public override void In() { LuaManager.GetInstance().CallFunction("Rec", "In"); }
        public override void Update(float time) { LuaManager.GetInstance().CallFunction("Rec", "Update"); }
        public override void Out() { LuaManager.GetInstance().CallFunction("Rec", "Out"); }
    }

    // A fresh world; the statics a second boot in the same process would see are cleared.
    static void Start()
    {
        TestEnv.Start();
        // These fields are static, so without the reset a second boot or check in the same process
        // would start from the values the previous test left.
        typeof(GameMain).GetField("m_bInit", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        ((IList)typeof(VersionComponent).GetField("m_hotUpdateResList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
    }

    // The Launcher's start, one frame, on a copy of the shipped data whose entry script ends with TestLua.
    internal static LuaState Boot()
    {
        // Start runs first because TestEnv.Start points Application.dataPath at the repository's
        // Assets, which is the source of the copy below.
        Start();
        if (s_assets == null)
        {
            string src = Application.dataPath;
            string dst = Path.Combine(Path.GetTempPath(), "GameTests", "Assets" + Guid.NewGuid().ToString("N"));
            foreach (string f in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
            {
                string t = Path.Combine(dst, Path.GetRelativePath(src, f));
                Directory.CreateDirectory(Path.GetDirectoryName(t));
                File.Copy(f, t);
            }
            // TestLua goes at the end so its definitions run after the shipped ones and replace
            // StateManager's state functions with recorders; the `or {}` keeps the table the
            // script already built.
            File.AppendAllText(Path.Combine(dst, "StreamingAssets/bytes.bundle/Assets/bytes/CommonLua/tolua/lua/Main.bytes"), TestLua);
            s_assets = dst;
        }
        // This is set again on every call, since Start resets dataPath to the repository folder.
        Application.dataPath = s_assets;
        System.Environment.SetEnvironmentVariable("UNITY_DATA_PATH", s_assets);
        Assert.Equal(0, Launcher.Main(new[] { "1" }));
        return LuaManager.GetInstance().GetLuaState();
    }

    [Fact]
    public void BootRegistersStatesLoadsTablesAndSetsGenre()
    {
        LuaState lua = Boot();
        // The state table is private, so it is read by reflection from the current StateManager
        // singleton.
        IDictionary states = (IDictionary)typeof(StateManager).GetField("m_dicState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(StateManager.GetInstance());
        Assert.Equal(10, states.Count);
        Assert.IsType<ProjectSelectState>(states[EGameState.eSelectState]);
        Assert.NotEmpty(UITable.GetAllTale());
        // genre is set only by OnSetGameGenre from TestLua, so false means the boot called it with
        // false; had it not been called, the global would be nil and this would fail.
        Assert.Equal(false, lua["genre"]);
    }

    [Fact]
    public void ASecondGameMainDestroysItselfAndLeavesTheRunningClientItsLuaState()
    {
        LuaState lua = Boot();
        // Two frames give the second ProjectMain time to start and destroy itself.
        ProjectMain second = new GameObject("Logic").AddComponent<ProjectMain>();
        TestEnv.Frames(2);
        // Unity's == reports a destroyed object as null, so this checks destruction rather than a
        // missing reference.
        Assert.True(second == null);
        Assert.NotEqual(IntPtr.Zero, lua.L);
        StateManager.GetInstance().ChangeToState(EGameState.eMatchingState);
        // calls holding only this entry also shows that nothing recorded a state step during boot.
        Assert.Equal("InMatchingState;", lua["calls"]);
    }

    [Fact]
    public void ChangingStateLeavesTheOldEntersTheNewAndUpdatesTheCurrent()
    {
        LuaState lua = Boot();
        // RecordState takes the eVersionState key, and the next change enters it, as the leading
        // In shows.
        StateManager.GetInstance().RegistState(new RecordState());
        StateManager.GetInstance().ChangeToState(EGameState.eVersionState);
        TestEnv.Frames(1);
        StateManager.GetInstance().ChangeToState(EGameState.eMatchingState);
        TestEnv.Frames(1);
        StateManager.GetInstance().ChangeToState(EGameState.ePlayState);
        // Trace: entering the version state gives In, its frame gives Update, leaving it gives
        // Out, then InMatchingState; the frame in matching adds nothing because TestLua records
        // only In and Out, and the last change adds OutMatchingState and InPlayState.
        Assert.Equal("In;Update;Out;InMatchingState;OutMatchingState;InPlayState;", lua["calls"]);
        Assert.IsType<ProjectPlayState>(StateManager.GetInstance().GetCurState());
    }

    // The login scene's part of the flow: "Logic" with ProjectMain disabled, the load view, ProjectLogin; the
    // version file served from a temp folder with the given version and patches (zip name → file name → text).
    static UILoadView LoginScene(string serverVersion, string patchFolder = null, params string[] patch)
    {
        Start();
        string server = Path.Combine(Path.GetTempPath(), "GameTests", "Server" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(server);
        File.WriteAllText(Path.Combine(server, "version.txt"), serverVersion);
        if (patchFolder != null)
        {
            string dir = Path.Combine(server, "HotUpdateResFormal/AndroidPatch", patchFolder);
            Directory.CreateDirectory(dir);
            // patch[0] is the zip's name, listed with a trailing @; the zip holds one entry named
            // patch[1] whose text is patch[2].
            File.WriteAllText(Path.Combine(dir, "PatchList.txt"), patch[0] + "@");
            using (ZipArchive zip = ZipFile.Open(Path.Combine(dir, patch[0]), ZipArchiveMode.Create))
            using (StreamWriter w = new StreamWriter(zip.CreateEntry(patch[1]).Open()))
            {
                w.Write(patch[2]);
            }
        }
        // Backslashes become slashes so that a Windows path forms a valid file URL.
        BaseVersionManager.s_sVersionUrl = "file://" + server.Replace('\\', '/') + "/version.txt";

        GameObject logic = new GameObject("Logic");
        // The object is inactive while ProjectMain is added, so the component can be disabled
        // before it would be enabled; the tests then check that the login flow turns it on.
        logic.SetActive(false);
        logic.AddComponent<ProjectMain>().enabled = false;
        logic.SetActive(true);
        GameObject load = new GameObject("UILoadView");
        // The view stays inactive until every Component-typed field holds a component of its own
        // type on a grandchild named after the field.
        load.SetActive(false);
        UILoadView view = load.AddComponent<UILoadView>();
        foreach (FieldInfo f in typeof(UILoadView).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (f.FieldType.IsSubclassOf(typeof(Component)))
            {
                GameObject holder = new GameObject(f.Name);
                holder.transform.SetParent(load.transform);
                GameObject child = new GameObject(f.Name);
                child.transform.SetParent(holder.transform);
                f.SetValue(view, child.AddComponent(f.FieldType));
            }
        }
        load.SetActive(true);
        new GameObject("Login").AddComponent<ProjectLogin>();
        return view;
    }

    [Fact]
    public void HotUpdateCheckWithTheSameVersionStartsTheGame()
    {
        UILoadView view = LoginScene("1.0.0");
        // Called directly here to start the check that the logo view would otherwise start.
        ProjectLogin.OnLogoFinish();
        TestEnv.Frames(5);
        Assert.True(GameObject.Find("Logic").GetComponent<ProjectMain>().enabled);
        Assert.True(SceneManager.GetSceneByName("OnLine").isLoaded);
        // With no patch applied, the repair button stays hidden; in the patch test it shows.
        Assert.False(view.m_btnRepair.gameObject.activeSelf);
        Assert.Equal("1.0.0", File.ReadAllText(UtilityFun.GetReadWriteVersionFolder() + "/Version.txt"));
    }

    [Fact]
    public void HotUpdateCheckWithANewerVersionPatchesThenStartsTheGame()
    {
        // One patch, p1.zip holding hot.txt with the text patched, is served under 1.0.0/1.0.1,
        // next to a server version of 1.0.1.
        UILoadView view = LoginScene("1.0.1", "1.0.0/1.0.1", "p1.zip", "hot.txt", "patched");
        ProjectLogin.OnLogoFinish();
        TestEnv.Frames(20);
        string rw = UtilityFun.GetReadWriteVersionFolder();
        Assert.Equal("patched", File.ReadAllText(rw + "/hot.txt"));
        Assert.Equal("1.0.1", File.ReadAllText(rw + "/Version.txt"));
        Assert.True(GameObject.Find("Logic").GetComponent<ProjectMain>().enabled);
        Assert.True(view.m_btnRepair.gameObject.activeSelf);
        Assert.True(SceneManager.GetSceneByName("OnLine").isLoaded);
    }

    // The logo with its dialogs: the logo hides at its first frame and starts the login flow.
    static UILogoView Logo()
    {
        GameObject go = new GameObject("UILogoView");
        // The logo stays inactive until every dialog is attached, so its first frame sees them
        // all.
        go.SetActive(false);
        UILogoView logo = go.AddComponent<UILogoView>();
        logo.m_netFailed = Dialog<UIDialogConntetNetFailed>();
        logo.m_isWifi = Dialog<UIDialogIsWifi>();
        TestEnv.Child(logo.m_isWifi.gameObject, "Ok").AddComponent<Button>();
        logo.m_serverMaintain = Dialog<UIDialogServerMaintain>();
        logo.m_updateClient = Dialog<UIDialogUpdateClient>();
        logo.m_updateRes = Dialog<UIDialogUpdateResource>();
        go.SetActive(true);
        return logo;
    }

    static T Dialog<T>() where T : UIDialogView
    {
        GameObject go = new GameObject(typeof(T).Name);
        // Dialogs start inactive; the tests read activeSelf to see whether the flow showed one.
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    [Fact]
    public void OnMobileDataThePatchWaitsUntilTheWifiDialogIsConfirmed()
    {
        LoginScene("1.0.1", "1.0.0/1.0.1", "p1.zip", "hot.txt", "patched");
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        // There is no OnLogoFinish call here: the logo starts the flow itself at its first frame,
        // after reachability has been set to mobile data.
        UIDialogIsWifi wifi = Logo().m_isWifi;
        TestEnv.Frames(20);
        string rw = UtilityFun.GetReadWriteVersionFolder();
        Assert.True(wifi.gameObject.activeSelf);
        Assert.False(File.Exists(rw + "/hot.txt"));
        Assert.False(GameObject.Find("Logic").GetComponent<ProjectMain>().enabled);

        // This finds the Ok child's Button; the dialog is active by now, as asserted above.
        wifi.GetComponentInChildren<Button>().OnPointerClick(new PointerEventData(EventSystem.current));
        TestEnv.Frames(20);
        Assert.False(wifi.gameObject.activeSelf);
        Assert.Equal("patched", File.ReadAllText(rw + "/hot.txt"));
        Assert.True(GameObject.Find("Logic").GetComponent<ProjectMain>().enabled);
    }

    [Fact]
    public void WithoutNetworkTheLogoShowsTheNetFailedDialogAndChecksNoVersion()
    {
        LoginScene("1.0.0");
        Application.internetReachability = NetworkReachability.NotReachable;
        // With no reachability the flow stops at the net-failed dialog, so no Version.txt is
        // written.
        UILogoView logo = Logo();
        TestEnv.Frames(5);
        Assert.True(logo.m_netFailed.gameObject.activeSelf);
        Assert.False(GameObject.Find("Logic").GetComponent<ProjectMain>().enabled);
        Assert.False(File.Exists(UtilityFun.GetReadWriteVersionFolder() + "/Version.txt"));
    }

    [Fact]
    public void TimedWorkIsDueAtOnceThenEachIntervalUntilTheTriesAreSpent()
    {
        TestEnv.Start();
        TTSWork work = new TTSWork();
        bool result;
        // Before Init nothing is due.
        Assert.False(work.Update(out result));
        work.Init(100, 1);
        // Right after Init the work is due at once with result false, and the very next call is
        // not due.
        Assert.True(work.Update(out result));
        Assert.False(result);
        Assert.False(work.Update(out result));
        TestEnv.Frames(4);
        // After four frames the work is due again, this time with result true; four frames later
        // no call is due any more.
        Assert.True(work.Update(out result));
        Assert.True(result);
        TestEnv.Frames(4);
        Assert.False(work.Update(out result));
    }
}
