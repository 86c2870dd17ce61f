using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The hot-update check of the boot: reads the server's version file (its text is the version), lets
/// VersionComponent compare it with the local one and download the patches, and tells the login flow through the
/// Action fields. The patch server is not here: the version file is read from a local folder (a file:// URL).
/// </summary>
public class BaseVersionManager : SingletonComponent<BaseVersionManager>
{
    /// <summary>
    /// The version file's URL; null reads $GAME_VERSION_URL, else the folder Assets/PatchServer.
    /// </summary>
    public static string s_sVersionUrl = null;

    public Action m_LHUStartFun;
    public Action m_LHUFinishFun;
    public Action m_BVChangeFun;
    public Action m_NoUpdateFun;
    public Action m_HUStartFun;
    public Action m_HUFinishFun;
    public Action m_HUFailFun;

    public bool m_bCanUseHotUpdate = true;

    VersionComponent m_version;
    bool m_bDownload = false;

    public static string GetVersionUrl()
    {
        return s_sVersionUrl ?? System.Environment.GetEnvironmentVariable("GAME_VERSION_URL") ?? "file://" + Application.dataPath + "/PatchServer/version.txt";
    }

    public void StartHotUpdate(string url)
    {
        StartCoroutine(CheckVersion(url));
    }

    IEnumerator CheckVersion(string url)
    {
        WWW www = new WWW(url);
        // a server's answer comes in a later frame at the earliest
        yield return null;
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("BaseVersionManager: " + www.error);
            m_HUFailFun();
            yield break;
        }
        string serverVersion = www.text.Trim();
        www.Dispose();
        m_version = gameObject.GetComponent<VersionComponent>() ?? gameObject.AddComponent<VersionComponent>();
        // the patch downloads wait until the start callback has allowed them
        VersionComponent.s_bHotUpdate = false;
        Pack.s_lBytes = 0;
        VersionType type = m_version.VersionUpdate(serverVersion, url.Substring(0, url.LastIndexOf('/') + 1));
        if (type == VersionType.NoUpdate)
        {
            m_NoUpdateFun();
            yield break;
        }
        if (type == VersionType.BigUpdate)
        {
            m_BVChangeFun();
            yield break;
        }
        m_bDownload = true;
        bool remain = m_version.m_bIsDownloadRemain;
        if (remain)
        {
            m_LHUStartFun();
        }
        else
        {
            m_HUStartFun();
        }
        while (true)
        {
            VersionComponent.s_bHotUpdate = m_bCanUseHotUpdate;
            if (remain && !m_version.m_bIsDownloadRemain)
            {
                // the patches left by an earlier run are in; the check goes on from the version they reached
                remain = false;
                m_LHUFinishFun();
                if (m_version.m_localVersion == serverVersion)
                {
                    m_NoUpdateFun();
                    yield break;
                }
                m_HUStartFun();
            }
            if (m_version.m_bIsDone)
            {
                break;
            }
            yield return null;
        }
        if (m_version.m_localVersion == serverVersion)
        {
            m_HUFinishFun();
        }
        else
        {
            m_HUFailFun();
        }
    }

    public int GetMaxFileCount()
    {
        return m_bDownload ? m_version.m_iMaxCount : 0;
    }

    public int GetHasDownLoadCount()
    {
        return m_version.m_iMaxCount - m_version.m_iCurCount;
    }

    /// <summary>
    /// In MB.
    /// </summary>
    public float GetHasDownLoadBytes()
    {
        return Pack.s_lBytes / 1048576f;
    }
}
