/*
 * Registers the device with the game platform's backend, reports events to it, and forwards
 * channel SDK and share calls to BaseInfo, which holds the app and device fields and the signing
 * secret. In test mode, RegistSDK posts a tourist registration form. WaitForRequestChannel then
 * stores the returned token and calls RequestSDKOK, which reaches WaitVerification to post a
 * signed JSON body to baseInfo.phpVersion. Outside test mode, OnSDKInitSuccess starts that same
 * step. RegistSDK, WaitVerification and PostData each sign with the lowercase MD5 of their fields
 * in alphabetical key order, followed by baseInfo.appSecret.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shape of the tourist registration reply; JsonUtility fills it by field name, and only data.token
/// is read.
/// </summary>
[System.Serializable]
public class ChannelJsonGet
{
    public ChannelJsonGetData data;
}

/// <summary>
/// Verification fields built in WaitVerification; sign covers the other six, so a field added here
/// must also join the signed string.
/// </summary>
[System.Serializable]
public class ServerJsonPost
{
    public string appvers;
    public string token;
    public string device;
    public string deviceuuid;
    public string os;
    public string osvers;
    public string sign;
}

/// <summary>
/// Outer JSON object posted to baseInfo.phpVersion: the signed fields under data plus the channel
/// number, which is outside the signature.
/// </summary>
[System.Serializable]
public class SendServerJsonPost
{
    public ServerJsonPost data;
    public int channel;
}

[System.Serializable]
public class ServerJsonGet
{
    public string token;
    public string account_id;
}

/// <summary>
/// Every method dereferences baseInfo, so it must be assigned first; the component must be on an
/// active GameObject for StartCoroutine to run the polling coroutines.
/// </summary>
public class ServiceProvide : SingletonComponent<ServiceProvide> {
    public bool switchCount;
    public BaseInfo baseInfo;
    private int Count;

    public void RegistSDK()
    {
        // The onRegister event is reported before registering, in test and non-test modes alike.
        SingletonComponent<ServiceProvide>.GetInstance().PostData("onRegister", 1, "OK");
        if (baseInfo.m_bTest)
        {
            WWWForm form = new WWWForm();
            form.AddField("appid", baseInfo.appid);
            form.AddField("appvers", baseInfo.appvers);
            form.AddField("device", baseInfo.device);
            form.AddField("deviceuuid", baseInfo.deviceuuid);
            form.AddField("fun", "TouristRegist");
            form.AddField("os", baseInfo.os);
            form.AddField("osvers", baseInfo.osvers);
            form.AddField("passport", baseInfo.passport);
            form.AddField("source", baseInfo.source);
            form.AddField("time", baseInfo.time);

            // Values are concatenated in the same order as the AddField calls above (alphabetical
            // by key), then the secret; this order must stay aligned with the fields sent.
            string stringToken = baseInfo.appid + baseInfo.appvers + baseInfo.device + baseInfo.deviceuuid + "TouristRegist" + baseInfo.os + baseInfo.osvers + baseInfo.passport + baseInfo.source + baseInfo.time + baseInfo.appSecret;
            string sign = Encryption.md5(stringToken).ToLower();

            form.AddField("sign", sign);

            string url = "http://sdk.game-platform.example/OAuth1/User/TouristRegist";

            WWW www = new WWW(url, form);

            // The url and form are passed along so a failed request can be resent unchanged.
            StartCoroutine(WaitForRequestChannel(www, url, form));
        }
        else
        {
            // Outside test mode only single-channel builds initialise the channel SDK here; with
            // m_MultiChannel set, nothing further starts from this method.
            if (!baseInfo.m_MultiChannel)
            {
                baseInfo.InitChannelSDK();
            }
        }
    }

    private IEnumerator WaitForRequestChannel(WWW www, string url, WWWForm form)
    {
        // Polls once per frame until the request finishes, whether it succeeded or failed.
        while (!www.isDone)
        {
            yield return new WaitForEndOfFrame();
        }

        // On error the request is disposed and an identical one starts in a new coroutine, so
        // registration keeps retrying until one succeeds and each failed coroutine ends.
        if (www.error != null)
        {

            print(www.error);
            yield return new WaitForEndOfFrame();
            www.Dispose();
            www = new WWW(url, form);

            StartCoroutine(WaitForRequestChannel(www, url, form));
        }
        else
        {
            if (www.isDone)
            {
                ChannelJsonGet channeljsinfo = new ChannelJsonGet();
                // The reply is read as {"data":{"token":...}}; the token goes onto baseInfo
                // because WaitVerification reads it from there.
                channeljsinfo = JsonUtility.FromJson<ChannelJsonGet>(www.text);
                baseInfo.token = channeljsinfo.data.token;
                RequestSDKOK();
            }
            www.Dispose();

        }
    }

    public void ChannelBackSuccess(string strs)
    {
        baseInfo.OnSDKInitSuccess(strs);
    }

    public void OnChannelLogoutSuccess(string strs)
    {
        baseInfo.OnSDKLogoutSuccess(strs);
    }

    public void BackSuccessAndroid(string strs)
    {
        baseInfo.OnSDKInitSuccessAndroid(strs);
    }

    public void OnSDKInitSuccess()
    {
        RequestSDKOK();
    }

    public void RequestSDKOK()
    {
        WaitVerification();
    }

    //注销
    public void LogoutSDK()
    {
        baseInfo.LogoutChannelSDK();
    }

    /// <summary>
    /// baseInfo.token must already be set; in test mode WaitForRequestChannel sets it before
    /// calling this.
    /// </summary>
    public void WaitVerification()
    {
        Debug.Log("WaitVerification:deviceuuid:" + baseInfo.deviceuuid);
        SendServerJsonPost jspost = new SendServerJsonPost();
        ServerJsonPost jss = new ServerJsonPost();
        jss.appvers = baseInfo.appvers;
        jss.token = baseInfo.token;
        jss.device = baseInfo.device;
        jss.deviceuuid = baseInfo.deviceuuid;

        jss.os = baseInfo.os;
        jss.osvers = baseInfo.osvers;

        // The sign input is key=value pairs in alphabetical key order, with no separators, then
        // the secret, e.g. "appvers=1.0device=...token=abc" followed by appSecret.
        string strings = "appvers=" + baseInfo.appvers + "device=" + baseInfo.device + "deviceuuid=" + baseInfo.deviceuuid + "os=" + baseInfo.os + "osvers=" + baseInfo.osvers + "token=" + baseInfo.token + baseInfo.appSecret;
        string sign = Encryption.md5(strings).ToLower();
        jss.sign = sign;

        jspost.data = jss;
        jspost.channel = baseInfo.channel;
        string jsons = JsonUtility.ToJson(jspost);
        // The JSON is percent-encoded byte by byte with UrlEncode, and that ASCII text is the raw
        // POST body.
        WWW www = new WWW(baseInfo.phpVersion, System.Text.Encoding.UTF8.GetBytes(UrlEncode(jsons)));
        StartCoroutine(WaitForRequestServer(www, jsons));
    }

    /// <summary>
    /// Percent-encodes every UTF-8 byte, letters included, as lowercase hex: "a{" becomes "%61%7b";
    /// no character is left unescaped.
    /// </summary>
    public static string UrlEncode(string str)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        byte[] byStr = System.Text.Encoding.UTF8.GetBytes(str);
        for (int i = 0; i < byStr.Length; i++)
        {
            sb.Append(@"%" + System.Convert.ToString(byStr[i], 16));
        }

        return (sb.ToString());
    }

    private IEnumerator WaitForRequestServer(WWW www, string json)
    {
        while (!www.isDone)
        {
            yield return new WaitForEndOfFrame();
        }
    }

    //C# 向 Java层分享
    public void AndroidSDKShareText(int wxType, string textContent)
    {
        baseInfo.SDKShareText(wxType, textContent);
    }

    public void AndroidSDKShareImage(int wxType, string imageAddress, string smallImageAddress)
    {
        baseInfo.SDKShareImage(wxType, imageAddress, smallImageAddress);
    }

    public void AndroidSDKShareWebpage(int wxType, string Url, string NikeName, string Title, string Description, string iconAddress)
    {
        // The nickname is appended as the n parameter in full percent encoding; because "&" is
        // added rather than "?", Url must already carry a query string.
        string wsUrl = Url + "&n=" + UrlEncode(NikeName);
        baseInfo.SDKShareWebpage(wxType, wsUrl, Title, Description, iconAddress);
    }

    public void ShareSuccessAndroid(string strs)
    {

    }

    /// <summary>
    /// Sends one analytics event (key, numeric type, value) as a signed form, retried on error by
    /// WaitForRequestPostData.
    /// </summary>
    public void PostData(string dkey, int dtype, string dvalue)
    {
        WWWForm form = new WWWForm();

        form.AddField("appid", baseInfo.appid);
        form.AddField("area", baseInfo.area);
        form.AddField("device", baseInfo.device);
        form.AddField("deviceuuid", baseInfo.deviceuuid);
        form.AddField("dkey", dkey);
        form.AddField("dtype", dtype);
        form.AddField("dvalue", dvalue);
        // The channel number is sent under the key from and takes that position in the sign
        // string.
        form.AddField("from", baseInfo.channel);
        form.AddField("fun", "PostData");
        form.AddField("os", baseInfo.os);
        form.AddField("osvers", baseInfo.osvers);
        form.AddField("time", GetTimeStamp());

        // Same ordering rule as RegistSDK: values follow the alphabetical keys appid, area, device
        // and so on through time, then the secret.
        string stringToken = baseInfo.appid + baseInfo.area + baseInfo.device + baseInfo.deviceuuid + dkey + dtype + dvalue + baseInfo.channel + "PostData" + baseInfo.os + baseInfo.osvers + GetTimeStamp() + baseInfo.appSecret;
        string sign = Encryption.md5(stringToken).ToLower();

        form.AddField("sign", sign);

        string url = "http://oapi.game-platform.example/OAuth1/Game/PostData";

        WWW www = new WWW(url, form);

        StartCoroutine(WaitForRequestPostData(www, url, form));
    }
    /// <summary>
    /// Unix time in whole seconds, truncated; the local clock is converted to UTC first so the time
    /// zone does not shift the value.
    /// </summary>
    public int GetTimeStamp()
    {
        System.TimeSpan timeSpan = System.DateTime.Now.ToUniversalTime() - new System.DateTime(1970, 1, 1);
        return (int)timeSpan.TotalSeconds;
    }

    private IEnumerator WaitForRequestPostData(WWW www, string url, WWWForm form)
    {
        while (!www.isDone)
        {
            yield return new WaitForEndOfFrame();
        }

        // Same retry scheme as WaitForRequestChannel; on success the reply is only printed.
        if (www.error != null)
        {
            print(www.error);
            yield return new WaitForEndOfFrame();
            www.Dispose();
            www = new WWW(url, form);
            StartCoroutine(WaitForRequestPostData(www, url, form));
        }
        else
        {
            if (www.isDone)
            {
                print("WaitForRequestPostData" + www.text);
            }
            www.Dispose();
        }
    }
}
