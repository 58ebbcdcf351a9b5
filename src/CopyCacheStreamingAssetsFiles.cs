/*
 * Copies the top-level files of two bundled folders, A and B, into the app's persistent data
 * folder when this component starts: A goes straight into persistentDataPath and B into its
 * CacheJasonContent subfolder. A file that already exists at the destination is never overwritten.
 * Start works out the per-platform source paths and the destination paths, stores them in static
 * fields, and then calls CopyCaches, which reads those fields, so CopyCaches depends on Start
 * having run first. On Android the sources are entries inside the package archive and
 * CopyFromPackage extracts them. On other platforms Directory and File calls read them from disk.
 */
using System.IO;
using System.IO.Compression;
using UnityEngine;


public class CopyCacheStreamingAssetsFiles : MonoBehaviour
{

    static string StreamingAssetsDir_A;
    static string StreamingAssetsDir_B;
    static string desPath_A;
    static string desPath_B;


    void Start()
    {
            //Caches
        if (Application.platform == RuntimePlatform.Android)
        {
            StreamingAssetsDir_A = "jar:file://" + Application.dataPath + "!/assets/A";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On iPhone the bundled folders sit under dataPath/Raw.
            StreamingAssetsDir_A = Application.dataPath + "/Raw" + Path.DirectorySeparatorChar + "A";
        }
        else
        {
            StreamingAssetsDir_A = Application.streamingAssetsPath + Path.DirectorySeparatorChar + "A"; // Unity Editor
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            StreamingAssetsDir_B = "jar:file://" + Application.dataPath + "!/assets/B";

        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            StreamingAssetsDir_B = Application.dataPath + "/Raw" + Path.DirectorySeparatorChar + "B";
        }
        else
        {
            StreamingAssetsDir_B = Application.streamingAssetsPath + Path.DirectorySeparatorChar + "B"; // Unity Editor
        }

        // A's destination is the persistent data root itself, so it always exists. B's destination
        // is a subfolder that may have to be created.
        desPath_A = Application.persistentDataPath;
        desPath_B = Application.persistentDataPath + Path.DirectorySeparatorChar + "CacheJasonContent";
        CopyCaches();
    }
    public static void CopyCaches()
    {
        Debug.Log("//////////////////  inside CopyCaches \\\\\\\\\\\\\\\\\\\\");

        // On Android the A and B folders are inside the app's package (Application.dataPath), a zip
        // archive that Directory cannot look into, so they are read from the package.
        if (Application.platform == RuntimePlatform.Android)
        {
            CopyFromPackage("assets/A/", desPath_A);
            CopyFromPackage("assets/B/", desPath_B);
            return;
        }

        // A missing source folder only logs a message, and B is still processed.
        if (!Directory.Exists(StreamingAssetsDir_A))
        {
            Debug.Log("StreamingAssetsDir_A Does Not Exist: " + StreamingAssetsDir_A);

        }
        else
        {
            string[] files = Directory.GetFiles(StreamingAssetsDir_A);
            foreach (string path in files)
            {
                string name = new FileInfo(path).Name;
                // Existing copies are kept, so later changes to a bundled file do not replace a
                // file already copied.
                if (!File.Exists(desPath_A + Path.DirectorySeparatorChar + name))
                {
                    File.Copy(StreamingAssetsDir_A + Path.DirectorySeparatorChar + name, desPath_A + Path.DirectorySeparatorChar + name);
                }
            }
        }

        if (!Directory.Exists(StreamingAssetsDir_B))
        {
            Debug.Log("StreamingAssetsDir_B Does Not Exist: " + StreamingAssetsDir_B);
        }
        else
        {
            string[] files = Directory.GetFiles(StreamingAssetsDir_B);
            int count = files.Length;
            // This creates B's destination folder before the first File.Copy, which would fail if
            // the folder were missing.
            if (!Directory.Exists(desPath_B))
            {
                 Directory.CreateDirectory(desPath_B);
            }

            for (int i = 0; i < count; i++)
            {
                string name = new FileInfo(files[i]).Name;
                if (!File.Exists(desPath_B + Path.DirectorySeparatorChar + name))
                {
                    File.Copy(StreamingAssetsDir_B + Path.DirectorySeparatorChar + name, desPath_B + Path.DirectorySeparatorChar + name);
                }
            }
        }
        
    }

    /// <summary>
    /// Copies the top-level files of a folder of the Android package, keeping any file that
    /// already exists, as CopyCaches does with the folders of the other platforms.
    /// </summary>
    static void CopyFromPackage(string folder, string desPath)
    {
        // On Android, dataPath is the package file, opened here read-only as a zip archive.
        using (ZipArchive package = ZipFile.OpenRead(Application.dataPath))
        {
            foreach (ZipArchiveEntry entry in package.Entries)
            {
                string target = desPath + Path.DirectorySeparatorChar + entry.Name;
                // Directory entries have an empty Name and are skipped. The FullName check keeps
                // only direct children: for folder "assets/A/", the entry "assets/A/x.json"
                // passes, but "assets/A/sub/x.json" has the Name "x.json" and does not match
                // "assets/A/x.json".
                if (entry.Name != "" && entry.FullName == folder + entry.Name && !File.Exists(target))
                {
                    // CreateDirectory returns without error when the folder already exists, so
                    // calling it for each extracted entry is harmless.
                    Directory.CreateDirectory(desPath);
                    entry.ExtractToFile(target);
                }
            }
        }
    }
}
