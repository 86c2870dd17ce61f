using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class VersionComponent : MonoBehaviour
{
    //连接服务器读取各资源更新列表，比较版本，选择需要更新的Pack列表开始下载其中的.zip文件
    //zip压缩方式为 客户端持有的文件列表名。zip，解压后更新。 彻底解压完后版本号才更新
    public string m_localVersion = "0.0.0";
    protected string m_serverVersion = "1.0.0";
    static List<string> m_hotUpdateResList = new List<string>();//用于保存当前需要更新下载的资源
    static string m_LocalHotUpdateResFileName = "PatchName.txt"; //本地下载缓存文件
    public bool m_bIsDone = false; //已完成下载，需要进入游戏进程
    public bool m_bIsTmpDone = false;
    public bool m_bIsDownloadRemain;  
    public int m_iCurCount = 0;  //被filter的文件数量
    public int m_iMaxCount = 1;

    public float m_fCurFilePer = 0; //当前资源文件的下载百分比

    static string m_UrlHotUpdate;
    List<string> m_tmpUrlHotUpdateList; //带回调补丁集合
    static string m_LocalVersionPath;
    string m_tmpVersionPath = null;

    public static bool s_bHotUpdate = true;

    void Awake()
    {
    }

    public VersionType VersionUpdate(string sVersion, string server)
    {
        m_UrlHotUpdate = server + "HotUpdateResFormal/AndroidPatch/";
        if (sVersion.Length < 1)
        {
            return VersionType.NoUpdate;
        }
        this.m_serverVersion = sVersion;

        m_tmpVersionPath = UtilityFun.GetReadWriteVersionFolder() + @"/TmpVersion.txt";

        LoadLocalVersion();

        int ret = CompareVersion();
        if (ret < 0)
        {
            return VersionType.BigUpdate;
        }

        //判断是否有需要补充的列表
        LoadBreakPointList();
        if (m_hotUpdateResList.Count != 0)  
        {
            m_bIsDownloadRemain = true;//补充下载剩余文件
            StartCoroutine(DownloadUpdateZip()); //m_hotUpdateResList中内容为下一步热更新需要的内容
            return VersionType.HotUpdate;
        }

        return CompareVersionUpdate();
    }

    VersionType CompareVersionUpdate()
    {
        //处理Server和本地localVersion比较
        int ret = CompareVersion();
        DebugComponent.s_sLog = DebugComponent.s_sLog + "\n ret:" + ret;
        if (ret < 0) //大更新
        {
            return VersionType.BigUpdate;
        }
        else if (ret == 0)//版本号一样，不更新
        {
            return VersionType.NoUpdate;
        }
        else//热更新
        {//ret >0 //需要Server到local热更新
            StartCoroutine(DownLoadHotUpdateList());
            return VersionType.HotUpdate;
        }
    }


    void LoadLocalVersion()
    {
        m_LocalVersionPath = UtilityFun.GetReadWriteVersionFolder() + @"/Version.txt";
        DebugComponent.s_sLog = DebugComponent.s_sLog + "\nm_LocalVersionPath" + m_LocalVersionPath;
        int iWritePathVersion = 0;
        string sPathVersion = string.Empty;
        if (File.Exists(m_LocalVersionPath))
        {
            StreamReader reader = new StreamReader(m_LocalVersionPath);
            sPathVersion = reader.ReadLine();
            iWritePathVersion = int.Parse(sPathVersion.Replace(".", string.Empty));
            reader.Close();
            DebugComponent.s_sLog = DebugComponent.s_sLog + "\nVersion From Write Path:" + sPathVersion;
        }

        string sPlatformType = @"pc";
#if UNITY_ANDROID
        sPlatformType = @"android";
#endif

        //加载出bundle中的Version资源里的CurrentVersion.bytes
        string sVersionName = "CurrentVersion";
        AssetBundle version = AssetBundle.LoadFromFile(UtilityFun.LoadFromFilePath("version_" + sPlatformType + ".bundle"));
        TextAsset ta = version.LoadAsset<TextAsset>("Assets/Version/" + sPlatformType + "/" + sVersionName + ".bytes");
        m_localVersion = ta.text;

        if (!(string.Empty).Equals(sPathVersion))
        {
            if (UtilityFun.CompareVersion(sPathVersion, m_localVersion) > 0)//取大的那个
            {
                m_localVersion = sPathVersion;
            }
            else if ((UtilityFun.CompareVersion(sPathVersion, m_localVersion) < 0))//当前包版本号大于之前下载的版本，则删除之前下载的版本
            {
                DebugComponent.s_sLog = DebugComponent.s_sLog + "Delete Dir";
                Directory.Delete(UtilityFun.GetReadWriteVersionFolder(), true);
                UtilityFun.GetReadWriteVersionFolder();//生成新的文件夹
            }
        }

        StreamWriter writer = new StreamWriter(m_LocalVersionPath);
        writer.Write(m_localVersion);
        writer.Close();

        DebugComponent.s_sLog = DebugComponent.s_sLog + "\nVersion From Bundle:" + m_localVersion;
    }

    void LoadBreakPointList()  //加载未下完的文件（上次下载过程中游戏被停掉,1、m_hotUpdateResList中内容为保证resoucelist更新需要放入的内容 2，文件已被下载）
    {
        string localHotUpdateResFullPahName = UtilityFun.GetReadWriteVersionFolder() + @"/" + m_LocalHotUpdateResFileName;
        if (File.Exists(localHotUpdateResFullPahName))
        {
            FileInfo fi = new FileInfo(localHotUpdateResFullPahName);
            if (fi.Length != 0)
            {
                DebugComponent.s_sLog += "\nLoad Remaind Resourcs.................";
                StreamReader reader = new StreamReader(localHotUpdateResFullPahName);
                string s;

                if ((s = reader.ReadLine()) != null)
                {
                    string[] tmpList = s.Split('@');

                    foreach (string resFullName in tmpList)
                    {
                        if ((string.Empty).Equals(resFullName))
                        {
                            continue;
                        }

                        m_hotUpdateResList.Add(resFullName);//没有@符号依然可以工作
                    }
                }
                reader.Close();
            }
        }
    }

    IEnumerator DownloadUpdateZip()  //加载需要补充下载的文件
    {
        while (true)
        {
            if (!s_bHotUpdate)
            {
                yield return 0;
            }
            else
            {
                break;
            }
        }

        string path = UtilityFun.GetReadWriteVersionFolder() + @"/" + m_LocalHotUpdateResFileName; //记录检查列表的文件
        m_tmpUrlHotUpdateList = new List<string>(m_hotUpdateResList);
        UtilityFun.WriteListToFile(m_tmpUrlHotUpdateList, path);

        m_iMaxCount = m_hotUpdateResList.Count;
        m_iCurCount = m_iMaxCount;
        for (int i = 0; i < m_hotUpdateResList.Count; i++)
        {
            m_fCurFilePer = 0.0f;
            WWW www = new WWW(m_hotUpdateResList[i]);
            DebugComponent.s_sLog = DebugComponent.s_sLog + "\nLoad URL:" + m_hotUpdateResList[i];
            while (!www.isDone)
            {
                m_fCurFilePer = www.progress;

                yield return 0;
            }
            Debug.LogError("Done!:" + www.bytes.Length);
            if (www.error == null)
            {
                Pack.Decompress(www.bytes, m_hotUpdateResList[i]);
                DecomporessSuccess(m_hotUpdateResList[i]);

                www.Dispose();
            }
            else
            {
                m_bIsDone = true;
            }
        }
        Debug.LogError("All Done");
    }

    IEnumerator DownLoadHotUpdateList()//需要更新的文件列表，PatchList.txt（用分隔符分开） 
    {
        //解析下载完成的PatchList.txt文件，保存在m_hotUpdateResList中
        while (true)
        {
            if (!s_bHotUpdate)
            {
                yield return 0;
            }
            else
            {
                break;
            }
        }

        string updateTxtPath = m_UrlHotUpdate + m_localVersion + @"/" + m_serverVersion + @"/PatchList.txt";
        WWW www = new WWW(updateTxtPath);
        yield return www;
        while (!www.isDone)
        {
            yield return 0;
        }
        string str = www.text;
        DebugComponent.s_sLog += "\n----:" + str +"...."+ www.error;
        if (www.error == null)
        {
            string[] tmpList = str.Split('@');
            foreach (string resFullName in tmpList)
            {
                if (resFullName.Equals(string.Empty))
                {
                    continue;
                }

                m_hotUpdateResList.Add(m_UrlHotUpdate + m_localVersion + "/" + m_serverVersion + @"/" + resFullName);//没有@符号依然可以工作
            }
            www.Dispose();

            ServerVersionToTmp();
            StartCoroutine(DownloadUpdateZip());
        }
        else
        {
            www.Dispose();
            m_bIsDone = true;
        }
    }

    void DecomporessSuccess(string urlZip)
    {
        string localHotUpdateResFullPahName = UtilityFun.GetReadWriteVersionFolder() + @"/" + m_LocalHotUpdateResFileName;
        if (m_tmpUrlHotUpdateList.Contains(urlZip))
        {
            m_tmpUrlHotUpdateList.Remove(urlZip);
        }

        UtilityFun.WriteListToFile(m_tmpUrlHotUpdateList, localHotUpdateResFullPahName);

        m_iCurCount = m_tmpUrlHotUpdateList.Count;
        if (0 == m_iCurCount)
        {
            TmpVersionToFomalVersion();
            if (!m_bIsDownloadRemain)
            {
                m_bIsDone = true;
            }
            else
            {
                m_bIsDownloadRemain = false;
                CompareVersionUpdate();
            }
        }
    }

    void TmpVersionToFomalVersion()
    {
        if (File.Exists(m_tmpVersionPath))
        {
            StreamReader reader = new StreamReader(m_tmpVersionPath);
            string versionContent = reader.ReadToEnd();
            reader.Close();

            m_localVersion = versionContent;
            StreamWriter writer = new StreamWriter(m_LocalVersionPath);
            writer.Write(versionContent);
            writer.Close();
        }
    }

    void ServerVersionToTmp()
    {
        StreamWriter writer = new StreamWriter(m_tmpVersionPath,false);
        writer.Write(this.m_serverVersion);
        writer.Close();
    }

    int CompareVersion()
    {
        //需要检查格式，格式必须为 x.y.z.v，类型必须为int 否则比较出错
        string[] serverV = this.m_serverVersion.Split('.');
        string[] localV = this.m_localVersion.Split('.');

        if (this.m_serverVersion.Equals(this.m_localVersion)) return 0; //版本号一致
        if (int.Parse(serverV[0]) > int.Parse(localV[0]))// 大更新
        {
            return -1;
        }
        else if (int.Parse(serverV[0]) < int.Parse(localV[0]))//服务器版本落后与本地版的版本，不更新
        {
            return 0;
        }

        //小版本号  对第一项是相等的情况下，对后两项进行比较
        if (int.Parse(serverV[1]) > int.Parse(localV[1]))
        {
            return 1;//热更新
        }
        else if (int.Parse(serverV[1]) < int.Parse(localV[1]))
        {
            return 0;
        }

        //补丁版本号  对第二项是相等的情况下，对后两项进行比较
        if (int.Parse(serverV[2]) > int.Parse(localV[2]))
        {
            return 1;//热更新
        }
        //服务器版本落后与本地版的版本，不更新
        return 0;
    }

    void OnDestroy()
    {

    }
}
