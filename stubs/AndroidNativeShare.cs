// Stand-in for the phone's share sheet: it prints what is shared, and writes a shared image to a
// file in the temp folder.
using System;
using System.IO;

public static class AndroidNativeShare
{
    public static void PostUrl(string url, string message)
    {
        Console.WriteLine("[share] " + message + " " + url);
    }

    public static void PostImage(string url, byte[] bytes)
    {
        string path = Path.Combine(Path.GetTempPath(), "share_" + Guid.NewGuid().ToString("N") + ".jpg");
        File.WriteAllBytes(path, bytes);
        Console.WriteLine("[share] image of " + bytes.Length + " bytes with " + url + " at " + path);
    }
}
