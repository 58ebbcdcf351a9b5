/*
 * Saves media tied to one selected item to the device: a video copied out of the local cache, an
 * audio track downloaded from the server, or a slideshow whose images are downloaded one by one.
 * The public entry methods store the item's indices (element, instantNum, SlidShowSize) in fields.
 * For audio and slideshow, they raise a flag that OnGUI turns into a confirm/cancel popup, and
 * confirming starts the matching download coroutine, which reads those same fields. Each download
 * tries alternate file extensions in turn, writes the bytes under persistentDataPath and passes
 * them to platform-specific gallery code. On success it starts SaveSuccessfullyFinished, which
 * shows a confirmation texture for three seconds and then clears the indices.
 * Interface_1.weHavePopUp is held true while a popup or confirmation is showing.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;
using System;
using System.IO;
public class DownloadToSaveOnGallery : MonoBehaviour
{
    /// <summary>
    /// These two flags are set by the entry methods and read by OnGUI to show the confirm/cancel
    /// popup for audio or slideshow.
    /// </summary>
    bool audioSavePermision = false;
    bool SlidShowSavePermision = false;
    /// <summary>
    /// SaveSuccessfullyFinished holds these flags true for three seconds, and OnGUI draws the
    /// matching confirmation texture while they are set.
    /// </summary>
    bool savedSuccesfully = false;
    bool audioSavedSuccesfully = false;
    /// <summary>
    /// Folder the video cache is read from; it matches the destination of B in
    /// CopyCacheStreamingAssetsFiles.
    /// </summary>
    string CacheFolderPath;
    string path;
    string path2;
    /// <summary>
    /// Folder under persistentDataPath where each saved file is written first.
    /// </summary>
    string galleryPath;
    /// <summary>
    /// Folder on the SD card root that Android audio saves are also written to.
    /// </summary>
    string AudioGalleryPath;
    PersistentScript1 ps1;
    ProgressBar PB;
    main1 m1;
    /// <summary>
    /// Indices into m1.w_s_obj that pick the item. They are set by the entry methods and reset to 0
    /// after each confirmation.
    /// </summary>
    int element;
    int instantNum;
    int SlidShowSize;
    #region external dll 
    //ios specific import  => don't remove!
    [DllImport("__Internal")]
    private static extern bool saveVideoToGallery(string path);
    #endregion

    public Texture2D savedSuccesfullyTex;
    public Texture2D audioSavedSuccesfullyTex;
    public Texture2D savePermisionTex;
    public GUISkin minetia_skin;
    // Use this for initialization
    void Start()
    {   //Initializations 
        CacheFolderPath = Path.Combine(Application.persistentDataPath, "CacheJasonContent");
        print("llllllllllll: " + Application.platform);
        ps1 = FindObjectOfType<PersistentScript1>();
        PB = FindObjectOfType<ProgressBar>();

        #region screenshot system initialization
        // Paired with the unsubscribe in OnDestroy, so the static event does not keep a reference
        // to a destroyed component.
        ScreenshotManager.ImageFinishedSaving += ImageAssetSaved;
        #endregion
        // Both target folders are created up front so the later File.Copy and File.WriteAllBytes
        // calls do not fail on a missing folder.
        galleryPath = Application.persistentDataPath + "/" + ps1.mediaFolderName;
        if (!Directory.Exists(galleryPath))
        {
            Directory.CreateDirectory(galleryPath);
        }

        AudioGalleryPath = DownloadScheduler.getSdCardRoot() + "/" + ps1.mediaFolderName;
        if (!Directory.Exists(AudioGalleryPath))
        {
            Directory.CreateDirectory(AudioGalleryPath);
        }
    }

    void OnGUI()
    {
        GUI.skin = minetia_skin;

        // The audio popup takes precedence, so if both flags are set the slideshow popup waits
        // until the audio one is closed.
        if (audioSavePermision == true)
        {
            FindObjectOfType<Interface_1>().weHavePopUp = true;
            GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 1120, 341), "cc"), savePermisionTex);
            // The button at design x 1381 confirms and starts the download; the one at x 185 only
            // closes the popup. Both lower the flag so the popup is not drawn again on the next
            // frame.
            if (GUI.Button(ResizeGUI(new Rect(1381, -209, 600, 400), "cc"), ""))
            {
                StartCoroutine(ImpDownloadAndSaveAudioOnGallery());
                audioSavePermision = false;
                FindObjectOfType<Interface_1>().weHavePopUp = false;
            }
            if (GUI.Button(ResizeGUI(new Rect(185, -209, 600, 400), "cc"), ""))
            {
                audioSavePermision = false;
                FindObjectOfType<Interface_1>().weHavePopUp = false;
            }
        }
        else if (SlidShowSavePermision == true)
        {
            FindObjectOfType<Interface_1>().weHavePopUp = true;
            GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 1120, 341), "cc"), savePermisionTex);
            if (GUI.Button(ResizeGUI(new Rect(1381, -209, 600, 400), "cc"), ""))
            {
                StartCoroutine(ImpDownloadAndSaveSlidShowOnGallery());
                SlidShowSavePermision = false;
                FindObjectOfType<Interface_1>().weHavePopUp = false;
            }
            if (GUI.Button(ResizeGUI(new Rect(185, -209, 600, 400), "cc"), ""))
            {
                SlidShowSavePermision = false;
                FindObjectOfType<Interface_1>().weHavePopUp = false;
            }
        }
        // This check is separate from the popup branch above, so a confirmation texture can be
        // drawn on top of an open popup.
        if (savedSuccesfully == true)
        {
            GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 1072, 256), "cc"), savedSuccesfullyTex);
        }
        else if (audioSavedSuccesfully == true)
        {
            GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 1072, 256), "cc"), audioSavedSuccesfullyTex);
        }

    }

    public void DownloadAndSaveAudioOnGallery(int _element, int _instantNum)
    {
        element = _element;
        instantNum = _instantNum;
        // On iPhone only a log line is printed, so no popup opens and no audio is saved.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            print("IPhonePlayer");
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            print("Android");
            audioSavePermision = true;
        }
        else
        {
            audioSavePermision = true;
            print("Unity Editor");
        }
    }
    public void DownloadAndSaveSlidShowOnGallery(int _element, int _instantNum, int _SlidShowSize)
    {
        element = _element;
        instantNum = _instantNum;
        SlidShowSize = _SlidShowSize;
        // Both branches raise the flag, so the slideshow popup opens on every platform.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            print("Android or iphone");
            SlidShowSavePermision = true;
        }
        else
        {
            SlidShowSavePermision = true;
            print("Unity Editor");
        }
    }
    /// <summary>
    /// This saves without a confirm popup. Slot [1] of the item names the cached .mp4, and the
    /// saved copy is named mediaNameForSaving_ plus that value.
    /// </summary>
    public void SaveVideoOnGallery(int _element, int _instantNum)
    {
        element = _element;
        instantNum = _instantNum;
        m1 = GameObject.Find("Main1_Container_" + FindObjectOfType<PersistentScript1>().current_name_tracker2222222222).GetComponent<main1>();
        string name = ps1.mediaNameForSaving + "_" + m1.w_s_obj[element][instantNum][1] + ".mp4";
        // Slashes and colons are replaced because they would act as path separators or are not
        // allowed in file names.
        name = name.Replace("/", "_");
        name = name.Replace(":", "_");
        string temp_Path = galleryPath + "/" + name;

        // An existing gallery copy is reused, but it is still registered with the platform gallery
        // below.
        if (File.Exists(temp_Path))
        {
            //already exit
        }
        else
        {   //From Cache To Galary
            File.Copy(CacheFolderPath + "/" + m1.w_s_obj[element][instantNum][1] + ".mp4", temp_Path);
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            print("IPhonePlayer");
            saveVideoToGallery(temp_Path);
            StartCoroutine(SaveSuccessfullyFinished());
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            print("Android");
            AndroidJavaClass UnityClass = new AndroidJavaClass("ir.evlarix.syvanix.MainActivity");
            // This calls the static Java method addVideoToGallery on that activity class by name
            // and ignores the bool it returns.
            UnityClass.CallStatic<bool>("addVideoToGallery", temp_Path);
            StartCoroutine(SaveSuccessfullyFinished());
        }
        else
        {
            // In the Editor the file is copied, but no confirmation is shown.
            print("Unity Editor");
        }
    }


    /// <summary>
    /// Downloads the audio named by slot [0] of the item from the server, trying .mp3, then .wav,
    /// then .wave. Each fallback runs only after the previous request reports an error. The file
    /// name uses DateTime.Now.ToString(), whose format depends on the current culture, so the / and
    /// : characters it can contain are replaced.
    /// </summary>
    IEnumerator ImpDownloadAndSaveAudioOnGallery()
    {
        print("4444444444444444444444444444     4444444444444444444444444444     4444444444444444444444444444     Audio save begin");
        string name = ps1.mediaNameForSaving + "_" + System.DateTime.Now.ToString();
        name = name.Replace("/", "_");
        name = name.Replace(":", "_");

        m1 = GameObject.Find("Main1_Container_" + FindObjectOfType<PersistentScript1>().current_name_tracker2222222222).GetComponent<main1>();

        WWW www_audio = new WWW("http://" + ps1.domain + "/asset/" + ps1.serverAccessKey + "/" + m1.w_s_obj[element][instantNum][0] + ".mp3");
        // Raising the progress bar camera's depth to 10 draws it above the other cameras. It is
        // lowered to -10 only on a successful save.
        PB.gameObject.GetComponent<Camera>().depth = 10;
        PB.ShowNormalDownloadProgressBar(www_audio, "other");
        yield return www_audio;
        if (www_audio.error == null)
        {
            print("save file");
            path = galleryPath + "/" + name + ".mp3";
            path2 = AudioGalleryPath + "/" + name + ".mp3";
            // The file is always written to galleryPath. On Android a second copy is written to
            // the SD card folder, and the path is passed to the media library.
            File.WriteAllBytes(path, www_audio.bytes);//Saving for unity
            if (Application.platform == RuntimePlatform.Android)
            {
                File.WriteAllBytes(path2, www_audio.bytes);
                DownloadScheduler.addFileToMediaLibrary(path);
            }
            PB.gameObject.GetComponent<Camera>().depth = -10;
            StartCoroutine(SaveSuccessfullyFinished("audio"));
        }
        else
        {

            WWW www_audio_wav = new WWW("http://" + ps1.domain + "/asset/" + ps1.serverAccessKey + "/" + m1.w_s_obj[element][instantNum][0] + ".wav");
            PB.ShowNormalDownloadProgressBar(www_audio_wav, "other");
            yield return www_audio_wav;
            if (www_audio_wav.error == null)
            {
                print("save file");
                path = galleryPath + "/" + name + ".wav";
                path2 = AudioGalleryPath + "/" + name + ".wav";
                File.WriteAllBytes(path, www_audio_wav.bytes);//Saving for unity
                if (Application.platform == RuntimePlatform.Android)
                {
                    File.WriteAllBytes(path2, www_audio_wav.bytes);
                    DownloadScheduler.addFileToMediaLibrary(path);
                }
                PB.gameObject.GetComponent<Camera>().depth = -10;
                StartCoroutine(SaveSuccessfullyFinished("audio"));
            }
            else
            {
                WWW www_audio_wave = new WWW("http://" + ps1.domain + "/asset/" + ps1.serverAccessKey + "/" + m1.w_s_obj[element][instantNum][0] + ".wave");
                PB.ShowNormalDownloadProgressBar(www_audio_wave, "other");
                yield return www_audio_wave;
                if (www_audio_wave.error == null)
                {
                    print("save file");
                    path = galleryPath + "/" + name + ".wave";
                    path2 = AudioGalleryPath + "/" + name + ".wave";
                    File.WriteAllBytes(path, www_audio_wave.bytes);//Saving for unity
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        File.WriteAllBytes(path2, www_audio_wave.bytes);
                        DownloadScheduler.addFileToMediaLibrary(path);
                    }
                    PB.gameObject.GetComponent<Camera>().depth = -10;
                    StartCoroutine(SaveSuccessfullyFinished("audio"));
                }
                else
                {
                    print("4444444444444444444444444444     4444444444444444444444444444     4444444444444444444444444444     Audio save does not exist on server");
                    // All three extensions have failed, so an error is shown and no confirmation
                    // follows.
                    PB.ShowErrore2("main1_id");
                }
            }
        }
    }


    /// <summary>
    /// Downloads each slideshow image. Image i is named by slot 6 + i of the item, so with
    /// SlidShowSize 3 the slots read are 6, 7 and 8. Each image tries .jpg, then .jpeg, then .png.
    /// A failed image shows an error and the loop moves on to the next one. If SlidShowSize is 0,
    /// the loop does not run and nothing is shown.
    /// </summary>
    IEnumerator ImpDownloadAndSaveSlidShowOnGallery()
    {
        m1 = GameObject.Find("Main1_Container_" + FindObjectOfType<PersistentScript1>().current_name_tracker2222222222).GetComponent<main1>();

        for (int i = 0; i < SlidShowSize; i++)
        {
            // A random 1-99 suffix and the image's index are added because several images can be
            // saved within the same second.
            string name = ps1.mediaNameForSaving + "_" + System.DateTime.Now.ToString() + "_" + UnityEngine.Random.Range(1, 100).ToString() + "_" + i;
            name = name.Replace("/", "_");
            name = name.Replace(":", "_");
            WWW www_pct_jpg = new WWW("http://" + ps1.domain + "/asset/" + ps1.serverAccessKey + "/" + m1.w_s_obj[element][instantNum][6 + i] + ".jpg");
            PB.gameObject.GetComponent<Camera>().depth = 10;
            // The progress bar is told which image this is: i + 1 out of SlidShowSize.
            PB.ShowStandardMultiDownloadProgressBar(www_pct_jpg, SlidShowSize, i + 1, "other");
            yield return www_pct_jpg;
            if (www_pct_jpg.error == null)
            {
                print("save file");
                path = galleryPath + "/" + name + ".jpg";

                File.WriteAllBytes(path, www_pct_jpg.bytes);
                // Besides the file written above, the bytes are handed to
                // ScreenshotManager.SaveExisting, whose finish event is handled by
                // ImageAssetSaved.
                StartCoroutine(ScreenshotManager.SaveExisting(www_pct_jpg.bytes, name, ".jpg", galleryPath, true));


                // The confirmation and the lowering of the progress camera happen only when the
                // last image succeeds. If the last image fails, neither happens, even if earlier
                // images were saved.
                if (i == SlidShowSize - 1)
                {
                    PB.gameObject.GetComponent<Camera>().depth = -10;
                    StartCoroutine(SaveSuccessfullyFinished());
                }
            }
            else
            {
                WWW www_pct_jpeg = new WWW("http://" + ps1.domain + "/asset/" + ps1.serverAccessKey + "/" + m1.w_s_obj[element][instantNum][6 + i] + ".jpeg");
                PB.ShowStandardMultiDownloadProgressBar(www_pct_jpeg, SlidShowSize, i + 1, "other");
                yield return www_pct_jpeg;
                if (www_pct_jpeg.error == null)
                {
                    print("save file");
                    path = galleryPath + "/" + name + ".jpeg";

                    File.WriteAllBytes(path, www_pct_jpeg.bytes);
                    StartCoroutine(ScreenshotManager.SaveExisting(www_pct_jpeg.bytes, name, ".jpeg", galleryPath, true));
                    if (i == SlidShowSize - 1)
                    {
                        PB.gameObject.GetComponent<Camera>().depth = -10;
                        StartCoroutine(SaveSuccessfullyFinished());
                    }

                }
                else
                {
                    WWW www_pct_png = new WWW("http://" + ps1.domain + "/asset/" + ps1.serverAccessKey + "/" + m1.w_s_obj[element][instantNum][6 + i] + ".png");
                    PB.ShowStandardMultiDownloadProgressBar(www_pct_png, SlidShowSize, i + 1, "other");
                    yield return www_pct_png;
                    if (www_pct_png.error == null)
                    {
                        print("save file");
                        path = galleryPath + "/" + name + ".png";

                        File.WriteAllBytes(path, www_pct_png.bytes);
                        StartCoroutine(ScreenshotManager.SaveExisting(www_pct_png.bytes, name, ".png", galleryPath, true));
                        if (i == SlidShowSize - 1)
                        {
                            PB.gameObject.GetComponent<Camera>().depth = -10;
                            StartCoroutine(SaveSuccessfullyFinished());
                        }
                    }
                    else
                    {
                        PB.ShowErrore2("main1_id");
                    }

                }
            }
        }
    }
    /// <summary>
    /// With the default "unknown" the general confirmation texture is shown, and with "audio" the
    /// audio one. Any other string sets neither flag but still blocks the interface for three
    /// seconds. After the wait the item indices are reset to 0.
    /// </summary>
    IEnumerator SaveSuccessfullyFinished(string type = "unknown")
    {
        if (type == "unknown")
        {
            savedSuccesfully = true;
        }
        else if (type == "audio")
        {
            audioSavedSuccesfully = true;
        }
        FindObjectOfType<Interface_1>().weHavePopUp = true;
        yield return new WaitForSeconds(3);
        element = 0;
        instantNum = 0;
        SlidShowSize = 0;
        if (type == "unknown")
        {
            savedSuccesfully = false;
        }
        else if (type == "audio")
        {
            audioSavedSuccesfully = false;
        }
        FindObjectOfType<Interface_1>().weHavePopUp = false;
    }
    private void ImageAssetSaved(string path)
    {
        Debug.Log(" finished Picture saving On Gallery ");
    }
    void OnDestroy()
    {
        ScreenshotManager.ImageFinishedSaving -= ImageAssetSaved;
    }
    /// <summary>
    /// Maps a rectangle drawn in design units onto the screen. In portrait the design is 2560 wide
    /// and everything is scaled by Screen.width/2560; in landscape the design is 1600 high and
    /// scaled by Screen.height/1600. The _type code picks the anchor edge or centre, and an
    /// unrecognised code returns a zero rectangle. For example, on a 1920x1080 landscape screen,
    /// Rect(1381, -209, 600, 400) with "cc" scales by 0.675 to x 932.2, y -141.1, w 405, h 270. The
    /// result is positioned at 960 - 466.1 - 202.5 = 291.4 and 540 + 70.5 - 135 = 475.5.
    /// </summary>
    public static Rect ResizeGUI(Rect _rect, string _type)
    {
        float Rect_width = 0;
        float Rect_height = 0;
        float Rect_x = 0;
        float Rect_y = 0;
        Rect temp_rect = new Rect(0, 0, 0, 0);
        // A square screen is treated as portrait.
        if (Screen.width <= Screen.height) // if portrait 
        {
            Rect_width = Screen.width * _rect.width / 2560f;
            Rect_height = Screen.width * _rect.height / 2560f;
            Rect_x = Screen.width * _rect.x / 2560f;
            Rect_y = Screen.width * _rect.y / 2560f;
        }
        else // if landscape
        {
            Rect_width = Screen.height * _rect.width / 1600f;
            Rect_height = Screen.height * _rect.height / 1600f;
            Rect_x = Screen.height * _rect.x / 1600f;
            Rect_y = Screen.height * _rect.y / 1600f;
        }
        if (_type == "lt" || _type == "tl")
        {
            temp_rect = new Rect(0 + Rect_x, 0 + Rect_y, Rect_width, Rect_height);
        }
        else if (_type == "lb" || _type == "bl")
        {
            temp_rect = new Rect(0 + Rect_x, Screen.height - Rect_y - Rect_height, Rect_width, Rect_height);
        }
        else if (_type == "rt" || _type == "tr")
        {
            temp_rect = new Rect(Screen.width - Rect_x - Rect_width, 0 + Rect_y, Rect_width, Rect_height);
        }
        else if (_type == "rb" || _type == "br")
        {
            temp_rect = new Rect(Screen.width - Rect_x - Rect_width, Screen.height - Rect_y - Rect_height, Rect_width, Rect_height);
        }
        else if (_type == "cb" || _type == "bc")
        {
            // In the centred anchors only half of the scaled offset is subtracted, so a larger
            // design x moves the rectangle left of centre.
            temp_rect = new Rect((Screen.width / 2) - (Rect_x / 2) - (Rect_width / 2), Screen.height - Rect_y - Rect_height, Rect_width, Rect_height);
        }
        else if (_type == "cc")
        {
            temp_rect = new Rect((Screen.width / 2) - (Rect_x / 2) - (Rect_width / 2), (Screen.height / 2) - (Rect_y / 2) - (Rect_height / 2), Rect_width, Rect_height);
        }
        else if (_type == "ct" || _type == "tc")
        {
            temp_rect = new Rect((Screen.width / 2) - (Rect_x / 2) - (Rect_width / 2), 0 + Rect_y, Rect_width, Rect_height);
        }
        else if (_type == "lc" || _type == "cl")
        {
            temp_rect = new Rect(0 + Rect_x, (Screen.height / 2) - (Rect_y / 2) - (Rect_height / 2), Rect_width, Rect_height);
        }
        else if (_type == "rc" || _type == "cr")
        {
            temp_rect = new Rect(Screen.width - Rect_x - Rect_width, (Screen.height / 2) - (Rect_y / 2) - (Rect_height / 2), Rect_width, Rect_height);
        }
        else if (_type == "free")
        {
            temp_rect = new Rect(Rect_x, Rect_y, Rect_width, Rect_height);
        }
        return temp_rect;
    }
}
