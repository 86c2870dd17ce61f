/*
 * Downloads a file over HTTP on a background thread and resumes from the length of any file
 * already at the target path. DownLoad stores the URL and path, then starts DoDownLoad, which
 * appends chunks to the file and publishes progress in m_rate for other code to poll.
 */
using System.Net;
using System.Threading;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class ApkDownLoad : SingletonComponent<ApkDownLoad>
{
    /// <summary>
    /// Blocks a second DownLoad call while set, and is cleared only when the transfer throws, so a
    /// failed attempt can be retried.
    /// </summary>
    bool m_bDown = false;
    public string m_url;
    public string m_path;

    public  int m_BufferSize = 1024 * 10;  //设置为10K
    /// <summary>
    /// Fraction from 0 to 1 while reading, and 2 once finished.
    /// </summary>
    public float m_rate;

    Thread m_Thread;
   
    public void DownLoad( string url, string path)
    {
        if (m_bDown)
            return;
        m_bDown = true;
        m_url = url;
        m_path = path;
        m_rate = 0f;
        Thread thread = new Thread(new ThreadStart(DoDownLoad));
        thread.Start();
    }

    public void DoDownLoad()
    {
        long startPos = 0;
        FileStream fs;

        // An existing file's length becomes the resume offset, so 4096 bytes on disk means the
        // request asks for data from byte 4096 onward.
        if (System.IO.File.Exists(m_path))
        {
            DebugComponent.s_text = DebugComponent.s_text + "\n11111111111";
            fs = System.IO.File.OpenWrite(m_path);
            startPos = fs.Length;
        }
        else
        {
            fs = new FileStream(m_path, FileMode.Create);
            startPos = 0;
        }
        fs.Seek(startPos, SeekOrigin.Begin);
        try { 
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(m_url);
            if (startPos > 0)
                request.AddRange((int)startPos);
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            // ContentLength counts only the remaining range, so the offset is added back: with
            // 4096 + 6000 = 10096, one 1024-byte chunk gives 5120/10096.
            long totalLength = startPos + response.ContentLength;
            // A zero or unknown (-1) length skips reading and goes straight to finished.
            if (totalLength > startPos)
            {
                Stream sm = response.GetResponseStream();
                byte[] bBuffer = new byte[m_BufferSize]; //设置为10K

                int l = sm.Read(bBuffer, 0, m_BufferSize);
                while (l > 0)
                {
                    startPos += l;
                    fs.Write(bBuffer, 0, l);
                  
                    m_rate = (float)startPos / (float)totalLength;

                    l = sm.Read(bBuffer, 0, m_BufferSize);
                    Debug.Log(l);
                }
                m_rate = 2f;
                response.Close();
                sm.Close();
                sm.Dispose();
                fs.Close();
                fs.Dispose();
            }
            else
            {
                m_rate = 2f;
                fs.Close();
                fs.Dispose();
            }
        }
        catch
        {
            fs.Close();
            fs.Dispose();
            m_bDown = false;

            return;
        }
    }

    public void DownLoadOK()
    {
        if (null != m_Thread)
        {
            m_Thread.Join();
            m_Thread = null;
        }
    }
}
