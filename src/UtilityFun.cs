using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Path helpers for bundles, scripts and the hot-update folder.
/// </summary>
public class UtilityFun
{
    /// <summary>
    /// Resource paths are kept in one form: forward slashes, lower case.
    /// </summary>
    public static string FilePathStand(string path)
    {
        return path.Replace("\\", "/").ToLower();
    }

    /// <summary>
    /// "ui/prefab/x.prefab" is in the bundle "ui/prefab/x.bundle".
    /// </summary>
    public static string FilePathToBundlePath(string path)
    {
        path = FilePathStand(path);
        int dot = path.LastIndexOf('.');
        if (dot > path.LastIndexOf('/'))
        {
            path = path.Substring(0, dot);
        }
        return path + ".bundle";
    }

    /// <summary>
    /// Binary files share one bundle per folder: "data/a/x.bytes" is in "data/a.bundle".
    /// </summary>
    public static string BinaryFilePathToBundlePath(string path)
    {
        path = FilePathStand(path);
        return path.Substring(0, System.Math.Max(path.LastIndexOf('/'), 0)) + ".bundle";
    }

    /// <summary>
    /// A bundle downloaded by the hot update is read before the one that shipped.
    /// </summary>
    public static string LoadFromFilePath(string bundlePath)
    {
        string updated = GetReadWriteVersionFolder() + "/" + bundlePath;
        if (File.Exists(updated) || Directory.Exists(updated))
        {
            return updated;
        }
        return Application.streamingAssetsPath + "/" + bundlePath;
    }

    public static string GetBundleLoadPathWWW(string bundlePath)
    {
        return "file://" + LoadFromFilePath(bundlePath);
    }

    /// <summary>
    /// The folder of the protobuf schemas inside the pb bundle.
    /// </summary>
    public static string GetPbPath()
    {
        return "pb/";
    }

    public static string GetReadWriteVersionFolder()
    {
        string folder = Application.persistentDataPath + "/Version";
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>
    /// Compares dotted versions part by part: above 0 when a is newer, below 0 when b is.
    /// </summary>
    public static int CompareVersion(string a, string b)
    {
        string[] pa = a.Trim().Split('.');
        string[] pb = b.Trim().Split('.');
        for (int i = 0; i < System.Math.Max(pa.Length, pb.Length); i++)
        {
            int va = i < pa.Length ? int.Parse(pa[i]) : 0;
            int vb = i < pb.Length ? int.Parse(pb[i]) : 0;
            if (va != vb)
            {
                return va - vb;
            }
        }
        return 0;
    }

    /// <summary>
    /// One line, the entries joined by '@' (the form VersionComponent reads back).
    /// </summary>
    public static void WriteListToFile(List<string> list, string path)
    {
        File.WriteAllText(path, string.Join("@", list));
    }

    /// <summary>
    /// Makes a loaded scene the active one and shows its root objects.
    /// </summary>
    public static void ShowScene(Scene scene)
    {
        if (!scene.IsValid())
        {
            return;
        }
        SceneManager.SetActiveScene(scene);
        foreach (GameObject go in scene.GetRootGameObjects())
        {
            go.SetActive(true);
        }
    }
}
