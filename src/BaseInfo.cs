/*
 * Holds a channel account's and device's settings as public fields, and answers each channel call
 * with one Debug.Log line that names the call and its arguments. No method reads or writes a
 * field, so the calls may come in any order.
 */
using UnityEngine;

/// <summary>
/// Stand-in for the channel/sign-in SDK glue (no SDK here): it holds the channel's account and device fields,
/// and each SDK call only logs what it was asked.
/// </summary>
public class BaseInfo
{
    public string appid;
    public string appvers;
    public string device;
    public string deviceuuid;
    public string os;
    public string osvers;
    public string cpscid;
    public string passport;
    public string source;
    public string time;
    public string appSecret;
    public string token;
    public string phpVersion;
    /// <summary>
    /// Nothing here assigns these, so channel and area stay 0 and both flags false until a caller
    /// sets them.
    /// </summary>
    public int channel;
    public int area;
    public bool m_bTest;
    public bool m_MultiChannel;

    public void InitChannelSDK()
    {
        Debug.Log("BaseInfo.InitChannelSDK");
    }

    /// <summary>
    /// Each callback logs its string as given, with no parsing.
    /// </summary>
    public void OnSDKInitSuccess(string strs)
    {
        Debug.Log("BaseInfo.OnSDKInitSuccess " + strs);
    }

    public void OnSDKLogoutSuccess(string strs)
    {
        Debug.Log("BaseInfo.OnSDKLogoutSuccess " + strs);
    }

    public void OnSDKInitSuccessAndroid(string strs)
    {
        Debug.Log("BaseInfo.OnSDKInitSuccessAndroid " + strs);
    }

    public void LogoutChannelSDK()
    {
        Debug.Log("BaseInfo.LogoutChannelSDK");
    }

    /// <summary>
    /// The arguments are joined with spaces; 2 and "hi" log "BaseInfo.SDKShareText 2 hi", and a
    /// null text adds nothing after the space.
    /// </summary>
    public void SDKShareText(int wxType, string textContent)
    {
        Debug.Log("BaseInfo.SDKShareText " + wxType + " " + textContent);
    }

    public void SDKShareImage(int wxType, string imageAddress, string smallImageAddress)
    {
        Debug.Log("BaseInfo.SDKShareImage " + wxType + " " + imageAddress + " " + smallImageAddress);
    }

    public void SDKShareWebpage(int wxType, string wsUrl, string title, string description, string iconAddress)
    {
        Debug.Log("BaseInfo.SDKShareWebpage " + wxType + " " + wsUrl + " " + title + " " + description + " " + iconAddress);
    }

    /// <summary>
    /// Only logs the path; nothing is fetched or started.
    /// </summary>
    public void ForceUpdate(string apkPath)
    {
        Debug.Log("BaseInfo.ForceUpdate " + apkPath);
    }
}
