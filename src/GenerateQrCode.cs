using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.CommonCode.SharePicture
{
    /// <summary>
    /// Share link and its QR picture. The link Longurl+Uid is shortened by the short-url service at
    /// Url (source = AppId); when that fails the long link is used. Stand-in for the QR encoder: the
    /// picture is a blank Texture2D of the QR size, as the engine stand-in keeps no pixels.
    /// </summary>
    public class GenerateQrCode : Singleton<GenerateQrCode>
    {
        public string Url;
        public string AppId;
        public string Longurl;
        public string Uid;

        public void GetQrCode(UnityAction<string, Texture2D> cb)
        {
            SingletonComponent<ServiceProvide>.GetInstance().StartCoroutine(_getShortUrl(Longurl + Uid, cb));
        }

        IEnumerator _getShortUrl(string link, UnityAction<string, Texture2D> cb)
        {
            WWW www = new WWW(Url + "?source=" + AppId + "&url_long=" + Uri.EscapeDataString(link));
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                Match m = Regex.Match(www.text, "\"url_short\"\\s*:\\s*\"([^\"]+)\"");
                if (m.Success)
                {
                    link = m.Groups[1].Value;
                }
            }
            www.Dispose();
            cb(link, new Texture2D(256, 256));
        }
    }
}
