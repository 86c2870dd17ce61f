using System.IO;
using System.IO.Compression;

/// <summary>
/// Unpacks a downloaded patch zip over the hot-update folder, where bundles are read before the shipped ones.
/// </summary>
public class Pack
{
    /// <summary>
    /// Bytes of the patches unpacked so far (the download progress shown while patching).
    /// </summary>
    public static long s_lBytes = 0;

    public static void Decompress(byte[] zip, string url)
    {
        ZipFile.ExtractToDirectory(new MemoryStream(zip), UtilityFun.GetReadWriteVersionFolder(), true);
        s_lBytes += zip.Length;
    }
}
