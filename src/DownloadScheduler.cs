using UnityEngine;

/// <summary>
/// Where saved media go on the device. On Android both calls ask the app's Java activity.
/// </summary>
public static class DownloadScheduler
{
    private const string JavaActivity = "ir.evlarix.syvanix.MainActivity";

    public static string getSdCardRoot()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return new AndroidJavaClass(JavaActivity).CallStatic<string>("getSdCardRoot");
        }
        return Application.persistentDataPath;
    }

    public static void addFileToMediaLibrary(string path)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            new AndroidJavaClass(JavaActivity).CallStatic<bool>("addFileToMediaLibrary", path);
        }
    }
}
