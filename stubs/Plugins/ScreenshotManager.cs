// Stand-in for the ScreenshotManager plug-in (the phone's photo gallery): SaveExisting hands an
// image file that is already saved to the gallery and raises ImageFinishedSaving with its path.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public static class ScreenshotManager
{
    public static event Action<string> ImageFinishedSaving;

    public static IEnumerator SaveExisting(byte[] bytes, string fileName, string fileType, string folder, bool callback)
    {
        yield return null;
        string path = Path.Combine(folder, fileName + fileType);
        Debug.Log("gallery: " + path);
        if (callback) ImageFinishedSaving?.Invoke(path);
    }
}
