/// <summary>
/// Signatures of the SDK requests.
/// </summary>
public class Encryption
{
    /// <summary>
    /// The MD5 of the UTF-8 text, as hex.
    /// </summary>
    public static string md5(string text)
    {
        return System.Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(text)));
    }
}
