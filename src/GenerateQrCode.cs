using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace Assets.CommonCode.SharePicture
{
    /// <summary>
    /// Share link and its QR picture. The link Longurl+Uid is shortened by the short-url service at
    /// Url (source = AppId); when that fails the long link is used. The link is encoded as a QR code (ZXing.Net)
    /// whose black and white modules are the texture's pixels.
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
            cb(link, Encode(link, 256));
        }

        static Texture2D Encode(string link, int size)
        {
            BitMatrix matrix = new QRCodeWriter().encode(link, BarcodeFormat.QR_CODE, size, size);
            Color32[] pixels = new Color32[size * size];
            for (int y = 0; y < size; y++)
            {
                for (int x = 0; x < size; x++)
                {
                    byte v = matrix[x, y] ? (byte)0 : (byte)255;
                    // the texture's first row is the picture's bottom
                    pixels[(size - 1 - y) * size + x] = new Color32(v, v, v, 255);
                }
            }
            Texture2D texture = new Texture2D(size, size);
            texture.SetPixels32(pixels);
            texture.Apply();
            return texture;
        }
    }
}
