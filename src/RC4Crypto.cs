using System;

/// <summary>
/// RC4 of the socket frames. Sending (main thread) and receiving (socket thread) share the one key, so
/// each call sets the cipher up afresh from the key and keeps no stream state between calls.
/// </summary>
public static class RC4Crypto
{
    private static byte[] s_Key = new byte[8];

    public static void UpdatePass(byte[] key)
    {
        s_Key = key;
    }

    public static void EncryptEx(byte[] src, int count, ref byte[] dst, int dstOffset, int srcOffset)
    {
        byte[] key = s_Key;
        byte[] s = new byte[256];
        for (int i = 0; i < 256; i++)
        {
            s[i] = (byte)i;
        }
        for (int i = 0, j = 0; i < 256; i++)
        {
            j = (j + s[i] + key[i % key.Length]) & 255;
            byte t = s[i]; s[i] = s[j]; s[j] = t;
        }
        if (dst.Length < dstOffset + count)
        {
            Array.Resize(ref dst, dstOffset + count);
        }
        for (int n = 0, i = 0, j = 0; n < count; n++)
        {
            i = (i + 1) & 255;
            j = (j + s[i]) & 255;
            byte t = s[i]; s[i] = s[j]; s[j] = t;
            dst[dstOffset + n] = (byte)(src[srcOffset + n] ^ s[(s[i] + s[j]) & 255]);
        }
    }

    public static void DecryptEx(byte[] src, int count, ref byte[] dst, int dstOffset, int srcOffset)
    {
        EncryptEx(src, count, ref dst, dstOffset, srcOffset);
    }
}
