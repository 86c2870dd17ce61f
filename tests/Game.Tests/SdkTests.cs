/*
 * These tests drive the SDK side of the game through its real classes. The first boots Lua and
 * puts a partial APK on disk. A loopback HTTP server then serves the file from the requested
 * offset in two pieces while the update window's object tree is built. The test checks the
 * progress rate, the Range header, the joined file and the log line that hands the APK over. The
 * second asks ShareManager for a QR code and reads the texture back with ZXing to check that it
 * holds the reported link.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

/// <summary>
/// The SDK's part: the APK update window over the channel SDK, the share QR code.
/// </summary>
public class SdkTests
{
    /// <summary>
    /// Polls up to 1000 times at 10 ms, about ten seconds, then asserts once more, so a timeout
    /// fails the test instead of passing silently.
    /// </summary>
    static void WaitFor(Func<bool> done)
    {
        for (int i = 0; i < 1000 && !done(); i++)
        {
            Thread.Sleep(10);
        }
        Assert.True(done());
    }

    [Fact]
    public void TheApkButtonResumesAPartialDownloadAndHandsTheApkToTheSdk()
    {
        LuaState lua = StartTests.Boot();
        lua["main"] = GameMain.GetInstance();
        lua.DoString("main:InitSDK()");

        byte[] apk = new byte[204800];
        // A fixed seed gives the same 204800 bytes each run; the first 150000 go on disk as the
        // partial download.
        new System.Random(7).NextBytes(apk);
        const int have = 150000;
        ApkUpdateComponent.ClearAutoApk();
        Directory.CreateDirectory(ApkUpdateComponent.s_path);
        File.WriteAllBytes(Path.Combine(ApkUpdateComponent.s_path, "game.apk"), apk[..have]);

        // An HTTP server that honours the range; it sends a first part, then waits until the test lets it go on.
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        string range = null;
        ManualResetEventSlim goOn = new ManualResetEventSlim();
        Thread serve = new Thread(() =>
        {
            using (TcpClient c = server.AcceptTcpClient())
            using (NetworkStream s = c.GetStream())
            {
                StringBuilder head = new StringBuilder();
                // Reads the request one byte at a time until the blank line that ends the headers.
                while (!head.ToString().EndsWith("\r\n\r\n"))
                {
                    head.Append((char)s.ReadByte());
                }
                // On a resume the header holds bytes=150000-, so from is 150000 and the reply is
                // 206 with Content-Length 54800; without it the reply is 200 with the full length.
                Match m = Regex.Match(head.ToString(), @"Range: bytes=(\d+)-");
                range = m.Value;
                int from = m.Success ? int.Parse(m.Groups[1].Value) : 0;
                byte[] h = Encoding.ASCII.GetBytes((from > 0 ? "HTTP/1.1 206 Partial Content" : "HTTP/1.1 200 OK") +
                    "\r\nContent-Length: " + (apk.Length - from) + "\r\nConnection: close\r\n\r\n");
                s.Write(h);
                s.Write(apk, from, 1000);
                s.Flush();
                // Only the first 1000 bytes are sent before this pause, so the test can check the
                // rate mid-download; the wait gives up after 10 s.
                goOn.Wait(10000);
                s.Write(apk, from + 1000, apk.Length - from - 1000);
            }
        });
        serve.Start();

        GameObject window = TestEnv.Child(new GameObject("UI_Root"), "lenggengxin");
        TestEnv.Child(window, "Slider").AddComponent<Slider>();
        GameObject image = TestEnv.Child(TestEnv.Child(window, "bg"), "Image");
        TestEnv.Child(image, "Button").AddComponent<Button>();
        Button auto = TestEnv.Child(image, "Button (1)").AddComponent<Button>();
        ApkUpdateComponent update = window.AddComponent<ApkUpdateComponent>();
        // The button's try finds no server and fails; a try after it resumes.
        TcpListener down = new TcpListener(IPAddress.Loopback, 0);
        // Starting and stopping a listener yields a port that nothing listens on, so the auto
        // button's download cannot connect.
        down.Start();
        down.Stop();
        ApkUpdateComponent.s_AutoDownLoadPath = "http://127.0.0.1:" + ((IPEndPoint)down.LocalEndpoint).Port + "/game.apk";
        update.ShowWindow();
        auto.OnPointerClick(new PointerEventData(EventSystem.current));
        string url = "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/game.apk";
        // ApkUpdate is called on each poll until ApkDownLoad has taken the live url.
        WaitFor(() => { ApkUpdateComponent.ApkUpdate(url); return ApkDownLoad.GetInstance().m_url == url; });

        // the progress counts the bytes that were there
        WaitFor(() => Math.Abs(ApkUpdateComponent.GetRate() - (have + 1000) / (float)apk.Length) < 1e-5f);
        // The rate has reached (150000 + 1000) / 204800, about 0.7373, so the rest may now be
        // sent.
        goOn.Set();
        WaitFor(() => update.isDown());
        serve.Join();
        server.Stop();
        Assert.Equal("Range: bytes=150000-", range);
        Assert.Equal(apk, File.ReadAllBytes(Path.Combine(ApkUpdateComponent.s_path, "game.apk")));

        string log = "";
        // Log messages are collected only around ApkUpdateOver, where the path is joined with
        // "//".
        Application.LogCallback keep = (msg, stack, type) => log += msg + "\n";
        Application.logMessageReceived += keep;
        update.ApkUpdateOver();
        Application.logMessageReceived -= keep;
        Assert.Contains("BaseInfo.ForceUpdate " + ApkUpdateComponent.s_path + "//game.apk", log);
    }

    [Fact]
    public void TheShareQrCodeEncodesTheLongLinkWhenTheShortLinkServiceFails()
    {
        TestEnv.Start();
        string link = null;
        Texture2D picture = null;
        ShareManager.GetInstance().GetQrCode((l, t) =>
        {
            link = l;
            picture = t;
        });
        // The callback is expected within three frames.
        TestEnv.Frames(3);
        Assert.Equal(ShareManager.GetInstance().Longurl + "1234", link);

        int w = picture.width, h = picture.height;
        byte[] gray = new byte[w * h];
        // Texture2D row 0 is the bottom, so y = 0 reads row h - 1 to give the reader its top row
        // first; the red channel serves as the gray level.
        for (int y = 0; y < h; y++)
        {
            for (int x = 0; x < w; x++)
            {
                gray[y * w + x] = (byte)(picture.GetPixel(x, h - 1 - y).r * 255);
            }
        }
        LuminanceSource source = new RGBLuminanceSource(gray, w, h, RGBLuminanceSource.BitmapFormat.Gray8);
        Assert.Equal(link, new QRCodeReader().decode(new BinaryBitmap(new HybridBinarizer(source))).Text);
    }
}
