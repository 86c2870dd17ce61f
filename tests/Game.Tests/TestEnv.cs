using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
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
}
