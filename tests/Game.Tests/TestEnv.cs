using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.ImageEffects;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a fresh engine world and fresh game singletons, on the shipped data.
/// </summary>
public static class TestEnv
{
    public static string Root
    {
        get { return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(SourcePath()), "..", "..")); }
    }

    private static string SourcePath([CallerFilePath] string path = "")
    {
        return path;
    }

    public static void Start()
    {
        PlayerLoop.Reset();
        Application.dataPath = Path.Combine(Root, "Assets");
        string persistent = Path.Combine(Path.GetTempPath(), "GameTests", Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = persistent;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        foreach (Type t in typeof(Singleton<>).Assembly.GetTypes())
        {
            // The config tables are static and some Inits Add: each test loads them afresh.
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!t.ContainsGenericParameters && (f.Name == "m_table" || f.Name == "m_dic") && f.GetValue(null) is System.Collections.IDictionary d)
                {
                    d.Clear();
                }
            }
            for (Type b = t.BaseType; b != null; b = b.BaseType)
            {
                if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(Singleton<>))
                {
                    b.GetField("s_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                }
            }
        }
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            PlayerLoop.RunFrame();
        }
    }

    // The resource step of GameMain.Update, once a frame.
    class ResourcePump : MonoBehaviour
    {
        void Update()
        {
            ResourceManager.GetInstance().Update();
        }
    }

    /// <summary>
    /// GameMain.InitManager's order for the managers that the jobs use, the resource queue run each frame.
    /// </summary>
    public static LuaState Boot()
    {
        Start();
        PlayerPrefs.DeleteAll();
        new GameObject("Pump").AddComponent<ResourcePump>();
        SingletonComponent<FkPreLoadManager>.GetInstance().Init();
        SingletonComponent<AudioManager>.GetInstance().Init();
        ResourceManager.GetInstance().Init();
        LuaManager.GetInstance().Init();
        return LuaManager.GetInstance().GetLuaState();
    }

    public static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// The scene's UIRoot: cameras, the three canvases and the EventSystem.
    /// </summary>
    public static void MakeUIRoot()
    {
        GameObject root = new GameObject("UIRoot");
        root.SetActive(false);
        GameObject cams = Child(root, "Cameras");
        GameObject ui = Child(cams, "UICamera");
        ui.AddComponent<Camera>();
        ui.AddComponent<BlurOptimized>().enabled = false;
        ui.AddComponent<RadialBlur>();
        GameObject c3d = Child(cams, "3dCamera");
        c3d.AddComponent<Camera>();
        Child(c3d, "SceneMask");
        GameObject front = Child(c3d, "Front3DCamera");
        front.AddComponent<Camera>();
        Child(front, "Mask").AddComponent<MeshCollider>();
        Child(cams, "FrontUICamera").AddComponent<Camera>();
        Child(root, "Canvas").AddComponent<Canvas>();
        Child(root, "FrontCanvas").AddComponent<Canvas>();
        Child(root, "WorldCanvas").AddComponent<Canvas>();
        Child(root, "EventSystem").AddComponent<EventSystem>();
        UIRoot uiRoot = root.AddComponent<UIRoot>();
        typeof(UIRoot).GetField("m_tsCamera", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(uiRoot, cams.transform);
        root.SetActive(true);
    }
}
