// Stand-in for ZipUtil, a native zip plug-in for Unity: hands on to System.IO.Compression.
using System.IO.Compression;

public static class ZipUtil
{
    public static void Unzip(string zipFilePath, string location)
    {
        ZipFile.ExtractToDirectory(zipFilePath, location, true);
    }
}
