/*
 * Drives an in-game update window with two buttons: one opens s_DownLoadPath in the external
 * browser, the other starts a single download of s_AutoDownLoadPath into a cache folder. Progress
 * and completion are read from the shared ApkDownLoad singleton's m_rate. ApkUpdateOver passes the
 * saved file path to ForceUpdate. The window, slider and file path are static, so ShowWindow must
 * run before AutoUpdate or UpdateRate use the slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class ApkUpdateComponent : MonoBehaviour{
     public static string s_DownLoadPath;
     public static string s_AutoDownLoadPath;
    public static string s_path = Application.temporaryCachePath + "/lengGeng";

    public bool m_bIsDone = false;
    static string m_file;
    static GameObject m_ui;

    static Slider m_updateRate;
    private bool m_startDownload;

    public void ShowWindow()
    {
        m_ui = GameObject.Find("UI_Root/lenggengxin");
        m_updateRate = m_ui.transform.Find("Slider").GetComponent<Slider>();
        GameObject tohttpBaidu = m_ui.transform.Find("bg/Image/Button").gameObject;
        GameObject reStart = m_ui.transform.Find("bg/Image/Button (1)").gameObject;
        tohttpBaidu.GetComponent<Button>().onClick.AddListener(ToHttpDownLoad);         
        reStart.GetComponent<Button>().onClick.AddListener(AutoUpdate);
    }

    /// <summary>
    /// 跳转外部浏览器下载
    /// </summary>
    public void ToHttpDownLoad()
    {
        Application.OpenURL(s_DownLoadPath);
    }

    /// <summary>
    /// 自动安装
    /// </summary>
    public void AutoUpdate()
    {
        // Repeated clicks are ignored; the flag is not cleared again in this class, so each
        // component starts at most one download.
        if (m_startDownload)
            return;

        m_startDownload = true;

        m_updateRate.gameObject.SetActive(true);


        ApkUpdate(s_AutoDownLoadPath);
    }

    //更新进度
    public static void UpdateRate()
    { 
        // The slider shows one minus the rate, so a rate of 0.25 displays as 0.75.
        m_updateRate.value = 1 - GetRate();
    }

    public static void ClearAutoApk()
    {
        if (System.IO.Directory.Exists(s_path))
        {
            System.IO.Directory.Delete(s_path, true);
        }
    }

    public static void ApkUpdate( string url )
    {
        if (!System.IO.Directory.Exists(s_path))
        {
            System.IO.Directory.CreateDirectory(s_path);
        }

        int startPos = url.LastIndexOf("/");

        // The substring starts at the last slash, so it keeps that slash; a url with no slash
        // gives -1 and Substring throws.
        m_file = s_path + "/" + url.Substring(startPos, url.Length - startPos);         

        ApkDownLoad.GetInstance().DownLoad(url,m_file);
    }

    public void ApkUpdateOver()
    {      
        // Uses the path stored by the last ApkUpdate call, which is null if none ran.
        ServiceProvide.GetInstance().baseInfo.ForceUpdate(m_file);
        ApkDownLoad.GetInstance().DownLoadOK();  
    }

    public static float GetRate()
    {
        return ApkDownLoad.GetInstance().m_rate;
    }

    public bool isDown()
    {
        // Only a rate above 1.1 counts as done, so a rate of exactly 1 returns false.
        return ApkDownLoad.GetInstance().m_rate > 1.1f;
    }

    public void OnDestroy()
    {
        ApkDownLoad.GetInstance().DownLoadOK();       
    }
}
