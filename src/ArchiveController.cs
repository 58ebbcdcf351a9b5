/*
 * Draws an archive menu of dataset titles with Unity's immediate-mode GUI while the shared state
 * string ps1._gui_state is "archive". It shows either a vertical text list or a horizontal strip
 * of image cards, depending on ps1.archiveIsImage. Picking an entry runs
 * LoadDownloadSelectedDataSet, which starts LoadDwonloadNewMainAndPatternDataSetFromArchive. That
 * coroutine fetches the pattern dataset (archiveLayer2[0]) and the chosen main dataset as
 * .xml/.dat pairs into a cache folder unless they are already cached, then records them in ps1.
 * The card strip's position lives in scroll_move and moves in 420-unit iTween steps from swipes or
 * arrow buttons, with btn_active letting only one step run at a time. ResizeGUI maps rectangles
 * from a 2560-wide or 1600-tall reference layout onto the real screen.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections;


public class ArchiveController : MonoBehaviour {
    /// <summary>
    /// Fallback when Screen.dpi reports 0, and the divisor in GetScale, so a 101 dpi screen gives a
    /// scale of exactly 1.
    /// </summary>
    private const float DEFAULT_DPI = 101f;
    public Texture2D archive_logo;
    /// <summary>
    /// Counts completed strip steps: the +420 completion callback lowers it and the -420 callback
    /// raises it. OnGUI draws only cards cur_img-2 through cur_img+3.
    /// </summary>
    public int cur_img;
    public Texture2D right_b;
    public Texture2D left_b;
    public GameObject cube;
    public Texture2D option1;
    public Texture2D option2;
    public Texture2D option3;
    public Texture2D option4;
    public Texture2D option5;
    public Texture2D option6;
    public Texture2D option7;
    public Texture2D option8;
    public Texture2D option9;
    public Texture2D option10;
    public Texture2D option11;
    public Texture2D option12;
    public Texture2D option13;
    public Texture2D option14;
    public Texture2D option15;
    public Texture2D option16;
    public Texture2D option17;
    public Texture2D option18;
    public Texture2D option19;
    public Texture2D option20;
    public Texture2D option21;
    public Texture2D option22;
    public Texture2D option23;
    public Texture2D option24;
    public Texture2D option25;
    public Texture2D archiveshomaregan;
    public Texture2D back_logo;
    public Texture2D back_pixel;
    public Texture2D archive_bg_blackandwhite;
    public Texture2D archive_bg;
    public Texture2D archive_bg_active;
    public Texture2D archive_active_tex;
    public Texture2D back_archive;
    public Texture2D pepulepxl;
    public Texture2D backred;
    public Material blackAndWhiteMat;
    public int xd;
    public int yd;
    public float xxXX;
    public float wwWW;
    private string DataSetDownloadServerIP;
    private string serverURL;
    /// <summary>
    /// Both requests are reused: the main dataset download reassigns them after the pattern pair
    /// has finished.
    /// </summary>
    private WWW wwwDataSetDat;
    private WWW wwwDataSetXML;
    private WWW www_archive_dataset;
    private WWW www_archive_pattern_dataset;
    public bool archive_active;
    /// <summary>
    /// Found by object name in Start; OnGUI and the touch handler read its _gui_state, so Start
    /// must have run before either does anything.
    /// </summary>
    private PersistentScript1 ps1;
    private string RootFolderPath;
    /// <summary>
    /// Cache files are named "&lt;field 2&gt;_&lt;field 1&gt;" of an archive row plus ".xml" or
    /// ".dat", for example "12_3.dat" for id 12 and version 3. Server URLs leave out the version,
    /// so a new version misses the cache and is downloaded again.
    /// </summary>
    private string CacheFolderPath;
    /// <summary>
    /// False while an iTween scroll step is running; only the completion callbacks set it back to
    /// true, so swipes and arrow presses cannot stack steps.
    /// </summary>
    private bool btn_active = true;
    /// <summary>
    /// Offset of the scrolled group: vertical pixels in list mode, horizontal reference units in
    /// card mode. ScrollBtn overwrites it on every tween frame.
    /// </summary>
    public int scroll_move = 450;
    public int scroll_begin;
    public int scroll_end = 2000;
    public int scroll_width = 1568;
    public int scroll_height = 1000;
    /// <summary>
    /// Row pitch of the list; Awake replaces the inspector value with 30 scaled by DPI.
    /// </summary>
    public int menu_height = 143;
    public int menu_padding = 40;
    public int BTN_padding = 40;
    /// <summary>
    /// When true, OnGUI paints a 6000x4000 white_back rectangle over the scrolled content in either
    /// mode.
    /// </summary>
    public bool archive_loading;
    /// <summary>
    /// Latch that lets one click start only one download; the download coroutine clears it on both
    /// success and failure.
    /// </summary>
    public bool _touched;
    private bool main_dataset_cache_exist;
    public GUIStyle hiddenStyle;
    private Interface_1 intr_1;
    public Texture2D[] archiveImage;
    public Texture2D white_back;
    public Texture2D redHigher;
    public Texture2D redLower;
    public Texture2D bg2White;
    public string[] title;
    /// <summary>
    /// Field initializers read Screen.height when the component is built; on a 1600-pixel-tall
    /// screen k is 160 and k1 is 20.
    /// </summary>
    private float k = Screen.height * 80f / 800f;
    private float k1 = Screen.height * 10f / 800f;
    public float AAA;
    public int YYY;
    /// <summary>
    /// Subtracted from the x positions of the right-hand icon and from the width of the highlight
    /// bar in list rows.
    /// </summary>
    public int _RX;

    public string title_temp_up_box;
    public GUISkin mySkin;
    public GUIStyle style3;
    public GUIStyle style3_WhiteFont;
    public GUIStyle style4;
    public Texture2D back;
    public Texture2D logo;
    public Texture2D bg2;
    public Texture2D archive_title;
    public Texture2D bg;
    public Texture2D bazgasht;
    public string lol = null;
    private string title_temp;
    /// <summary>
    /// Row counter for the list loop. It is passed to LoadDownloadSelectedDataSet as an int
    /// argument, so the coroutine keeps the clicked row's index even though the field keeps
    /// changing.
    /// </summary>
    private int i;
    private string renderStr;
    private PersianRenderer.NumberMode numbermode;
    private Vector2 LogicScroll;
    private Vector2 renderScroll;
    public GUIStyle font_style;
    /// <summary>
    /// Set by the cancel gestures; the next single-finger touch takes a fresh offset from it and
    /// then clears it.
    /// </summary>
    private bool newPivot;
    private Vector3 deltaPosition;
    private Vector3 deltaPosition2;

    /// <summary>
    /// Screen.dpi is 0 when the platform cannot report it, which would otherwise make GetScale
    /// return 0 and collapse every scaled size.
    /// </summary>
    private static float GetDPI() {
        return Screen.dpi == 0 ? DEFAULT_DPI : Screen.dpi;
    }

    /// <summary>
    /// Ratio to the reference DPI: 202 dpi gives 2.0, and an unknown DPI gives 1.0.
    /// </summary>
    private static float GetScale() {
        return GetDPI()/DEFAULT_DPI;
    }

    /// <summary>
    /// Runs before Start and overwrites the inspector values. The casts truncate: at 150 dpi the
    /// scale is about 1.485, so the font becomes 13 (from 13.37), menu_height 44 and both paddings
    /// 8.
    /// </summary>
    void Awake() {
        style3.fontSize = (int)(9*GetScale());
        style3_WhiteFont.fontSize = (int)(9*GetScale());

        menu_height = (int)(30*GetScale());
        BTN_padding = (int)(6*GetScale());
        menu_padding = (int)(6*GetScale());
    }


    void Start() {
        // GameObject.Find returns null when no object has that name, and calling GetComponent on
        // that null then throws.
        ps1 = GameObject.Find("PersistentObject").GetComponent<PersistentScript1>();

        RootFolderPath = Application.persistentDataPath;
        // CreateDirectory does nothing when the folder already exists, so this is safe on every
        // launch.
        CacheFolderPath = Path.Combine(RootFolderPath, "CacheJasonContent");
        Directory.CreateDirectory(CacheFolderPath);


        // Built once here; download URLs append the dataset id and ".xml" or ".dat".
        serverURL = "http://" + ps1.domain + "/asset/dataset/";


        archive_loading = false;
        _touched = false;

        // Kept for OnGUI and the download coroutine; LoadDownloadSelectedDataSet looks it up again
        // into a local of the same name.
        intr_1 = FindObjectOfType<Interface_1>();

    }
    /// <summary>
    /// Handlers are added on enable and removed in both OnDisable and OnDestroy. Removing a
    /// delegate that is not in the invocation list has no effect, so the second removal is
    /// harmless.
    /// </summary>
    void OnEnable() {
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_Cancel += On_Cancel;
        EasyTouch.On_Cancel2Fingers += On_Cancel2Fingers;

    }
    void OnDisable() {
        UnsubscribeEvent();
    }
    /// <summary>
    /// iTween "onupdate" target: it receives the interpolated value each frame and moves the strip.
    /// </summary>
    void ScrollBtn(int newValue)
    {
        scroll_move = newValue;
    }
    void OnDestroy() {
        UnsubscribeEvent();
    }
    void UnsubscribeEvent() {
        EasyTouch.On_Cancel -= On_Cancel;
        EasyTouch.On_Cancel2Fingers -= On_Cancel2Fingers;
        EasyTouch.On_TouchDown -= On_TouchDown;
    }

    /// <summary>
    /// A cancelled two-finger gesture still holding touches marks the next single touch as a new
    /// pivot.
    /// </summary>
    void On_Cancel2Fingers(Gesture gesture) {
        if (gesture.touchCount > 0) {
            newPivot = true;
        }
    }

    void On_Cancel(Gesture gesture) {
        if (gesture.touchCount > 0) {
            newPivot = true;
        }
    }

    /// <summary>
    /// Completion callback of the +420 step (back toward the first card). It lowers cur_img and
    /// re-enables input.
    /// </summary>
    void BtnRightActive()
    {
        btn_active = true;
        cur_img--;
        btn_active = true;

    }
    /// <summary>
    /// Completion callback of the -420 step. It raises cur_img so the drawn window of cards follows
    /// the strip.
    /// </summary>
    void BtnLeftActive()
    {
        btn_active = true;
        cur_img++;
        btn_active = true;
    }
    /// <summary>
    /// Reacts only in archive state and to one finger. Only the sign of deltaPosition.x matters
    /// below, and it comes from the computation that scales by scroll_height/title.Length. That
    /// integer division needs a non-empty title array, since it throws on zero. In list mode the
    /// quotient equals menu_height, because OnGUI sets scroll_height to title.Length*menu_height.
    /// </summary>
    void On_TouchDown(Gesture gesture) {
        if (ps1._gui_state == "archive") {
            if (gesture.touchCount == 1) {
                Vector3 new_touch = gesture.GetTouchToWordlPoint(1f, false);
                if (newPivot) {
                    deltaPosition = new_touch - transform.position; 
                    newPivot = false;
                }
                if (Screen.width < 1000) {                
                    deltaPosition = Time.deltaTime*gesture.deltaPosition*k;
                }
                else {
                    deltaPosition = Time.deltaTime*gesture.deltaPosition*k1;
                }

                deltaPosition = Time.deltaTime*gesture.deltaPosition*(scroll_height/title.Length);
                deltaPosition2 = Time.deltaTime*gesture.deltaPosition*(826*title.Length)/17;

                // A rightward drag steps the strip +420 toward the first card, but only while it
                // is left of 0 and no step is running.
                if (deltaPosition.x > 0 && scroll_move < 0 && btn_active == true)
                {
                    btn_active = false;
                    iTween.ValueTo(cube, iTween.Hash("from",scroll_move,"to",scroll_move + (420),"time",0.3f,"easetype",iTween.EaseType.easeInOutQuad,"onupdatetarget",this.gameObject,"onupdate","ScrollBtn","oncomplete","BtnRightActive","oncompletetarget",this.gameObject));
                }
                // A leftward drag steps -420 while the strip is right of the limit. With 10 titles
                // and a start at 0, steps go to -2100, then one more to -2520, where -2520 > -2400
                // fails and stops further steps.
                if (deltaPosition.x < 0 && scroll_move > -(title.Length *420) + 1800  && btn_active == true)
                {
                    btn_active = false;
                    iTween.ValueTo(cube, iTween.Hash("from",scroll_move,"to",scroll_move - (420),"time",0.3f,"easetype",iTween.EaseType.easeInOutQuad,"onupdatetarget",this.gameObject,"onupdate","ScrollBtn","oncomplete","BtnLeftActive","oncompletetarget",this.gameObject));
                }                
            }
        }
    }


    /// <summary>
    /// Clears the old selection, inspects the cache and starts the download coroutine.
    /// StartCoroutine runs the nested coroutine up to its first yield (or to its end when nothing
    /// needs downloading) before the state switch below, so the menu hides while a download
    /// continues in the background.
    /// </summary>
    IEnumerator LoadDownloadSelectedDataSet(int title_index) {//0[title],1[version_id],2[original_dataset_id]
        bool hasNewMainAndPatternDatasetInCache = false;
        bool hasNewMainDataSetInCache = false;


        print("LoadDownloadSelectedDataSet intert access");
        //Deactive All DataSets
        FindObjectOfType<LoadDataSet>().DeactiveAllDataSet();


        // Emptied on every selection so that pattern indices from an earlier pick are not carried
        // over.
        ps1.patternIndexForDownload.Clear();

        main_dataset_cache_exist = false;

        Interface_1 intr_1 = FindObjectOfType<Interface_1>();

        /**=== Check if main dataset is in cache */
        hasNewMainDataSetInCache = false;
        // The row's dataset counts as cached only when both its .dat and its .xml exist under the
        // id_version name.
        if ((File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer[title_index][2] + "_" + intr_1.archiveLayer[title_index][1] + ".dat"))) &&
            (File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer[title_index][2] + "_" + intr_1.archiveLayer[title_index][1] + ".xml")))) {
            hasNewMainDataSetInCache = true;
        }

        /**=== check if Pattern Is loaded */
        hasNewMainAndPatternDatasetInCache = false;
        // Only the first pattern row, archiveLayer2[0], is considered.
        if (intr_1.archive_layer_size2 >= 1) {
            if ((File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".dat"))) &&
                (File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".xml")))) {

                if (hasNewMainDataSetInCache) {
                    hasNewMainAndPatternDatasetInCache = true;
                }
                else {
                    hasNewMainAndPatternDatasetInCache = false;
                }
            }
            else {
                hasNewMainAndPatternDatasetInCache = false;
            }
        }


        print ("Befor LoadDwonloadNewMainAndPatternDataSetFromArchive(title_index)");
        StartCoroutine(LoadDwonloadNewMainAndPatternDataSetFromArchive(title_index));

        // Set after the nested coroutine has yielded or finished. On the no-download success path
        // this overrides nothing that the coroutine needs.
        ps1._gui_state = "interface_1";

        yield return null;
    }
    /// <summary>
    /// Raises this camera above others, counts how many pairs need fetching (0 to 2) for the
    /// progress bar, then handles the pattern pair first and the main pair second. It records each
    /// pair in ps1. It then loads the next scene, or returns to "interface_1" if any step set
    /// ther_is_error_2.
    /// </summary>
    public IEnumerator LoadDwonloadNewMainAndPatternDataSetFromArchive(int index) {
        bool ther_is_error = false;
        bool ther_is_error_2 = false;

        ps1.Main_Camera_Above = true;
        // Needs a Camera on this same object; depth 10 draws it over lower-depth cameras.
        GetComponent<Camera>().depth = 10;

        if (!ther_is_error) {
            /**
             * Init
             */
            int downloadNumber = 0;
            // Example: pattern cached and main missing gives downloadNumber 1; both missing gives
            // 2. The progress bar uses this as the total.
            if (intr_1.archive_layer_size2 > 0) {
                if (
                    !File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".dat"))
                    ||
                    !File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".xml"))
                    ) {
                    downloadNumber++;
                }
            }
            if (intr_1.archive_layer_size > 0) {
                if (
                    !File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer[index][2] + "_" + intr_1.archiveLayer[index][1] + ".dat"))
                    ||
                    !File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer[index][2] + "_" + intr_1.archiveLayer[index][1] + ".xml"))
                    ) {
                    downloadNumber++;
                }
            }


            /**
             * Download Main And Pattern
             */
            bool PatternExist = true;
            //First Download pattern if not exist
            if (intr_1.archive_layer_size2 > 0) {
                if (
                    !File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".dat"))
                    ||
                    !File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".xml"))
                    ) {

                    print("Pattern DataSet Downloading ...");
                    PatternExist = false;
                    // Both requests start when constructed, before either yield, so the two files
                    // download at the same time. Yielding on the xml and then the dat waits until
                    // both have finished.
                    wwwDataSetXML = new WWW(serverURL + intr_1.archiveLayer2[0][2] + ".xml");
                    wwwDataSetDat = new WWW(serverURL + intr_1.archiveLayer2[0][2] + ".dat");
                    GetComponent<ProgressBar>().ShowStandardMultiDownloadProgressBar(wwwDataSetDat, downloadNumber, 1, "data_set_download_id");
                    //Not Wait For Finish Download and Download Both of two at a same time
                    yield return wwwDataSetXML;
                    yield return wwwDataSetDat;
                    //Add Files to Cache
                    if ((wwwDataSetDat.error == null) && (wwwDataSetXML.error == null)) {
                        File.WriteAllBytes(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".xml"), wwwDataSetXML.bytes);
                        File.WriteAllBytes(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".dat"), wwwDataSetDat.bytes);
                        FileInfo f1 = new FileInfo(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".xml"));
                        FileInfo f2 = new FileInfo(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".dat"));
                        print("88888888888888888****************88888888888888888****************88888888888888888 fileInfo1.Length: AAAA " + f1.Length);
                        print("88888888888888888****************88888888888888888****************88888888888888888 fileInfo2.Length: AAAA " + f2.Length);
                        // A zero-length file counts as a failed download. Both files are deleted
                        // so the cache check misses next time and the pair is fetched again.
                        if (f1.Length == 0 || f2.Length == 0) {
                            print("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! ERROR: wwwDataSetDat.size is 0 || wwwDataSetXML.size is 0  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                            File.Delete(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".xml"));
                            File.Delete(Path.Combine(CacheFolderPath, intr_1.archiveLayer2[0][2] + "_" + intr_1.archiveLayer2[0][1] + ".dat"));
                            ther_is_error_2 = true;

                            GetComponent<ProgressBar>().ShowErrore2("data_set_download_id");
                        }

                        // ID, version and name are appended together in every branch, so the three
                        // ps1 lists stay aligned by index.
                        ps1.DataSetID.Add(intr_1.archiveLayer2[0][2]);
                        ps1.DataSetVersion.Add(intr_1.archiveLayer2[0][1]);
                        ps1.PersianName.Add(intr_1.archiveLayer2[0][0]);
                    }
                    else {
                        ther_is_error_2 = true;

                        GetComponent<ProgressBar>().ShowErrore1("data_set_download_id");
                        print("# ERROR : we have error, wwwDataSetDat.error: " + wwwDataSetDat.error + " , wwwDataSetXML.error: " + wwwDataSetXML.error);
                    }
                }
                else {
                    // Already cached: recorded the same way without touching the network.
                    ps1.DataSetID.Add(intr_1.archiveLayer2[0][2]);
                    ps1.DataSetVersion.Add(intr_1.archiveLayer2[0][1]);
                    ps1.PersianName.Add(intr_1.archiveLayer2[0][0]);
                }
            }
            //Then Download Main If Not Exist *****
            if (intr_1.archive_layer_size > 0) {
                if (
                    !File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer[index][2] + "_" + intr_1.archiveLayer[index][1] + ".dat"))
                    ||
                    !File.Exists(Path.Combine(CacheFolderPath, intr_1.archiveLayer[index][2] + "_" + intr_1.archiveLayer[index][1] + ".xml"))
                    ) {

                    print("Main DataSet[" + index + "] Downloading ...");
                    wwwDataSetXML = new WWW(serverURL + intr_1.archiveLayer[index][2] + ".xml");
                    wwwDataSetDat = new WWW(serverURL + intr_1.archiveLayer[index][2] + ".dat");
                    // Chooses the step number shown by the progress bar: 2 when the pattern was
                    // downloaded just before, otherwise 1.
                    if (PatternExist) {
                        GetComponent<ProgressBar>().ShowStandardMultiDownloadProgressBar(wwwDataSetDat, downloadNumber, 1, "data_set_download_id");
                    }
                    else {
                        GetComponent<ProgressBar>().ShowStandardMultiDownloadProgressBar(wwwDataSetDat, downloadNumber, 2, "data_set_download_id");
                    }
                    //* Not Wait For Finish Download and Download Both of two at a same time   ***
                    yield return wwwDataSetXML;
                    yield return wwwDataSetDat;

                    //* Add Files to Cache   ***
                    if ((wwwDataSetDat.error == null) && (wwwDataSetXML.error == null)) {
                        File.WriteAllBytes(Path.Combine(CacheFolderPath, intr_1.archiveLayer[index][2] + "_" + intr_1.archiveLayer[index][1] + ".xml"), wwwDataSetXML.bytes);
                        File.WriteAllBytes(Path.Combine(CacheFolderPath, intr_1.archiveLayer[index][2] + "_" + intr_1.archiveLayer[index][1] + ".dat"), wwwDataSetDat.bytes);
                        FileInfo f1 = new FileInfo(Path.Combine(CacheFolderPath, intr_1.archiveLayer[index][2] + "_" + intr_1.archiveLayer[index][1] + ".xml"));
                        FileInfo f2 = new FileInfo(Path.Combine(CacheFolderPath, intr_1.archiveLayer[index][2] + "_" + intr_1.archiveLayer[index][1] + ".dat"));
                        print("88888888888888888****************88888888888888888****************88888888888888888 fileInfo1.Length: AAAA " + f1.Length);
                        print("88888888888888888****************88888888888888888****************88888888888888888 fileInfo2.Length: AAAA " + f2.Length);
                        if (f1.Length == 0 || f2.Length == 0) {
                            print("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! ERROR: wwwDataSetDat.size is 0 || wwwDataSetXML.size is 0  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                            File.Delete(Path.Combine(CacheFolderPath, intr_1.archiveLayer[index][2] + "_" + intr_1.archiveLayer[index][1] + ".xml"));
                            File.Delete(Path.Combine(CacheFolderPath, intr_1.archiveLayer[index][2] + "_" + intr_1.archiveLayer[index][1] + ".dat"));

                            ther_is_error_2 = true;

                            GetComponent<ProgressBar>().ShowErrore2("data_set_download_id");
                        }

                        ps1.DataSetID.Add(intr_1.archiveLayer[index][2]);
                        ps1.DataSetVersion.Add(intr_1.archiveLayer[index][1]);
                        ps1.PersianName.Add(intr_1.archiveLayer[index][0]);
                    }
                    else {
                        ther_is_error_2 = true;

                        GetComponent<ProgressBar>().ShowErrore1("data_set_download_id");
                        print("# ERROR : we have error, wwwDataSetDat.error === intr_1.archiveLayer[" + index + "]: " + wwwDataSetDat.error + " , wwwDataSetXML.error:  === intr_1.archiveLayer[" + index + "]: " + wwwDataSetXML.error);
                    }
                }
                else {
                    ps1.DataSetID.Add(intr_1.archiveLayer[index][2]);
                    ps1.DataSetVersion.Add(intr_1.archiveLayer[index][1]);
                    ps1.PersianName.Add(intr_1.archiveLayer[index][0]);
                }
            }//end   if (intr_1.archive_layer_size > 0) {

        }
        else {
            ther_is_error_2 = true;
        }

        // On success the level load starts without being awaited; on failure the menu hands
        // control back. Both paths clear the touch latches so a later selection can start again.
        if (!ther_is_error_2) {
            print("ActiveAllNewDataSet After Downloading");
            Application.LoadLevelAsync("main_test_1");

            intr_1.touched = false;
            _touched = false;
        }
        else {
            ps1._gui_state = "interface_1";
            intr_1.touched = false;
            _touched = false;
        }



    }
    void ScrollMove(int newValue) {
        scroll_move = newValue;
    }
 	/// <summary>
 	/// The list branch and the card branch are mutually exclusive through archiveIsImage. Each one
 	/// draws its own background, back button and scrolled group, and lets a click start a download
 	/// only while _touched is false.
 	/// </summary>
 	void OnGUI() {  

        /* ==================================== ARCHIVE ==================================== */
        GUI.depth = -1;
        if (ps1._gui_state == "archive" && !ps1.archiveIsImage) {
            GUI.depth = -1;
            if (ps1._gui_state == "archive") {


                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), white_back);
                GUI.skin = mySkin;
                GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), back);
                //back ground;
                AAA = ResizeGUI(new Rect(0, 0, 1568, 1080), "cc").width - ((menu_height - BTN_padding)/1.21f) - 12 + ((menu_height - BTN_padding) / 1.21f / 2);
                GUI.DrawTexture (ResizeGUI (new Rect (-900, 87, 530, 227), "ct"), logo);

                GUI.DrawTexture(ResizeGUI(new Rect(0, 50, 979, 94), "cb"), bazgasht);
                // The invisible button is larger than the 979x94 back texture drawn under it,
                // which widens the tap area; the Escape key below does the same.
                if (GUI.Button(ResizeGUI(new Rect(0, 50, 1000, 170), "cb"),"")) {
                    print("back");
                    ps1._gui_state = "interface_1";
                }
                if (Input.GetKey(KeyCode.Escape)) {
                    print("back");
                    ps1._gui_state = "interface_1";
                }

                //up box
                GUI.BeginGroup(ResizeGUI(new Rect(0,-100,1568, 1080 ),"cc"));

                // Example: 20 titles with a 60-pixel row give a 1200-pixel scroll group.
                scroll_height = title.Length*menu_height;
                scroll_begin = -(scroll_height) + (int)(100*GetScale());

                // Shifting the inner group by scroll_move scrolls every row at once.
                GUI.BeginGroup(new Rect(0, scroll_move, scroll_width, scroll_height));
                i=0;
                foreach (string c in title) {
                    renderStr = PersianRenderer.RenderStr(c, numbermode);

                    // Row i starts at i*menu_height plus padding. With menu_height 60 and padding
                    // 12, row 2 spans y 132 to 180.
                    if (GUI.Button(new Rect(0, i*menu_height + menu_padding, 1568, menu_height - menu_padding), "")) {
                        print("menu_"+i);

                        if (!_touched) {
                            _touched = true;
                            StartCoroutine(LoadDownloadSelectedDataSet(i));
                        }
                    }

                    GUI.DrawTexture(new Rect(0, i * menu_height + BTN_padding, 1568, menu_height - BTN_padding), bg, ScaleMode.StretchToFill);

                    // archiveDataSetExist is indexed by row, so it must hold at least title.Length
                    // entries.
                    if (intr_1.archiveDataSetExist[i]) {
                        GUI.DrawTexture(new Rect(ResizeGUI(new Rect(0, 0, 1568, 1080), "cc").width - ((menu_height - BTN_padding) / 1.21f) - 12 - 12.5f, i * menu_height + BTN_padding, 90, menu_height - BTN_padding), redLower, ScaleMode.StretchToFill);
                    }
                    if (intr_1.archiveDataSetExist[i]) {
                        // The row of the current dataset gets the redHigher bar and white text;
                        // other existing rows keep the normal text style.
                        if (intr_1.currentDataSetIndex == i) {
                            GUI.DrawTexture(new Rect(0, i * menu_height + BTN_padding, ResizeGUI(new Rect(500, 350, 1568, 1080), "free").width - _RX, menu_height - BTN_padding), redHigher);
                            GUI.DrawTexture(new Rect(ResizeGUI(new Rect(0, 0, 1568, 1080), "cc").width - _RX - ((menu_height - BTN_padding) / 1.21f) - 12, i * menu_height + BTN_padding, ((menu_height - BTN_padding) / 1.21f), menu_height - BTN_padding), bg2White, ScaleMode.StretchToFill);
                            // The TextArea's return value is discarded and renderStr is rebuilt
                            // every frame, so any typing into it does not persist.
                            GUI.TextArea(new Rect(0, i * menu_height + BTN_padding, ResizeGUI(new Rect(0, 0, 1568, 1080), "cc").width - ((menu_height - BTN_padding) / 1.21f) - 35, menu_height - BTN_padding), renderStr, 20, style3_WhiteFont);
                        }
                        else {
                            GUI.DrawTexture(new Rect(ResizeGUI(new Rect(0, 0, 1568, 1080), "cc").width - _RX - ((menu_height - BTN_padding) / 1.21f) - 12, i * menu_height + BTN_padding, ((menu_height - BTN_padding) / 1.21f), menu_height - BTN_padding), bg2White, ScaleMode.StretchToFill);
                            GUI.TextArea(new Rect(0, i * menu_height + BTN_padding, ResizeGUI(new Rect(0, 0, 1568, 1080), "cc").width - ((menu_height - BTN_padding) / 1.21f) - 35, menu_height - BTN_padding), renderStr, 20, style3);
                        }
                    }
                    else {
                        GUI.DrawTexture(new Rect(ResizeGUI(new Rect(0, 0, 1568, 1080), "cc").width - _RX - ((menu_height - BTN_padding) / 1.21f) - 12, i * menu_height + BTN_padding, ((menu_height - BTN_padding) / 1.21f), menu_height - BTN_padding), bg2, ScaleMode.StretchToFill);
                        GUI.TextArea(new Rect(0, i * menu_height + BTN_padding, ResizeGUI(new Rect(0, 0, 1568, 1080), "cc").width - ((menu_height - BTN_padding) / 1.21f) - 35, menu_height - BTN_padding), renderStr, 20, style3);
                    }
                    i++;
                }

                //bold
                if (archive_loading) {                
                    GUI.DrawTexture (ResizeGUI (new Rect (0, 0, 6000, 4000), "cc"), white_back);
                }
                // Each EndGroup closes one BeginGroup above; the pairs must stay balanced or later
                // GUI calls draw in the wrong space.
                GUI.EndGroup();
                GUI.EndGroup();
            }

        }

        /* ==================================== ARCHIVE 2 ==================================== */
        if (ps1._gui_state == "archive" && ps1.archiveIsImage) {
            GUI.skin = mySkin;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), back_pixel);//بک گراند الکی که شایدم نداشته باشیم!
            GUI.DrawTexture(ResizeGUI(new Rect(0, 150, 1620, 477), "ct"), logo);
            GUI.DrawTexture(ResizeGUI(new Rect(150, 200, 213, 98), "tl"), backred);
            if (GUI.Button(ResizeGUI(new Rect(150, 150, 200, 200), "tl"), "")) {
                print("back");
                // Asks the runtime to collect garbage and unload assets no longer referenced
                // before leaving the menu.
                System.GC.Collect();
                Resources.UnloadUnusedAssets();
                ps1._gui_state = "interface_1";
            }
            if (Input.GetKey(KeyCode.Escape)) {
                print("back");
                System.GC.Collect();
                Resources.UnloadUnusedAssets();
                ps1._gui_state = "interface_1";
            }
            GUI.BeginGroup(ResizeGUI(new Rect(0, -670, 1660, 770), "cc"));
            scroll_begin = -((title.Length * 750)) + 770;
            // scroll_move is in reference units here, because ResizeGUI scales it along with the
            // card positions.
            GUI.BeginGroup(ResizeGUI(new Rect(scroll_move, 0, title.Length * 520, 750), "tl"));
            int w = title.Length;
            int q = 0;
            // q starts at 0, so this passes only when both title and archiveImage are non-empty.
            if (archiveImage.Length > 0 && q < w) {
                foreach (string c in title) {
                    renderStr = PersianRenderer.RenderStr(c, numbermode);



                    // Only a six-card window around cur_img is drawn. For cur_img 4 that is cards
                    // 2 through 7; cards outside the window get neither textures nor buttons.
                    if (q == cur_img || q == cur_img + 1 || q == cur_img + 2 || q == cur_img + 3 || q == cur_img - 1 || q == cur_img - 2) {

                        GUI.BeginGroup(ResizeGUI(new Rect(q * 420, 0, 390, 540),"tl"));
                        if (intr_1.currentDataSetIndex == q && intr_1.archiveDataSetExist[q]) {
                            GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 390, 540), "tl"), redHigher);
                            // archiveImage is indexed by title position and needs an entry for
                            // every card that can be drawn.
                            GUI.DrawTexture(ResizeGUI(new Rect(20, 20, 390-40, 540-136), "tl"), archiveImage[q]);
                            GUI.TextArea(ResizeGUI(new Rect(0, 440, 390, 100), "tl"), renderStr, 20, style3_WhiteFont);
                        }
                        else if (intr_1.archiveDataSetExist[q]) {
                            GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 390, 540), "tl"), redLower);
                            GUI.DrawTexture(ResizeGUI(new Rect(20, 20, 390 - 40, 540 - 136), "tl"), archiveImage[q]);
                            GUI.TextArea(ResizeGUI(new Rect(0, 440, 390, 100), "tl"), renderStr, 20, style3_WhiteFont);
                        }
                        else {
                            // Cards whose dataset does not exist are drawn at half opacity, and
                            // GUI.color is reset so later drawing is unaffected.
                            GUI.color = new Color(1f, 1f, 1f, 0.5f);
                            GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 390, 540), "tl"), redLower);
                            GUI.DrawTexture(ResizeGUI(new Rect(20, 20, 390 - 40, 540 - 136), "tl"), archiveImage[q]);
                            GUI.TextArea(ResizeGUI(new Rect(0, 440, 390, 100), "tl"), renderStr, 20, style3_WhiteFont);
                            GUI.color = Color.white;
                        }

                        // The button is larger than the card but is clipped to the card's group.
                        if (GUI.Button(ResizeGUI(new Rect(0, 0, 480, 672), "tl"), "")) {
                            print("menu_" + q);

                            if (!_touched) {
                                _touched = true;
                                StartCoroutine(LoadDownloadSelectedDataSet(q));
                            }
                        }
                        GUI.EndGroup();
                    }
                    q++;
                }
            }
            GUI.EndGroup();
            GUI.EndGroup();
            scroll_end = 0;
            scroll_begin = -((title.Length * 535)) + 1600;
            // With three or fewer titles the strip has no arrow buttons.
            if (title.Length > 3) {
                // With "cc" a negative x moves right, because half of FinalX is subtracted. On a
                // 1600-pixel-tall landscape screen this arrow sits 876 pixels right of centre.
                GUI.DrawTexture(ResizeGUI(new Rect(-1850, -410, 98, 98), "cc"), right_b);
                if (GUI.Button(ResizeGUI(new Rect(-1850, -410, 98, 98), "cc"),"") && btn_active == true) {
                    print("go next");
                    // Moving left is allowed until the strip reaches -(n*420)+1800. For 10 titles
                    // that is -2400.
                    if (scroll_move > -((title.Length * 420)) + 1800) {
                        btn_active = false;
                        iTween.ValueTo(cube, iTween.Hash("from", scroll_move, "to", scroll_move - (420), "time", 0.3f, "easetype", iTween.EaseType.easeInOutQuad, "onupdatetarget", this.gameObject, "onupdate", "ScrollBtn", "oncomplete", "BtnLeftActive", "oncompletetarget", this.gameObject));                        
                    }
                }
                // The previous-arrow is dimmed only when scroll_move is exactly 0, the first-card
                // position.
                if (scroll_move == 0) {
                    GUI.color = new Color(1f, 1f, 1f, 0.5f);
                    GUI.DrawTexture(ResizeGUI(new Rect(1900, -410, 98, 98), "cc"), left_b);
                    GUI.color = Color.white;
                }
                else {
                    GUI.DrawTexture(ResizeGUI(new Rect(1900, -410, 98, 98), "cc"), left_b);
                }
                // GUI.Button is evaluated first, so the click is consumed even when btn_active
                // blocks the step.
                if (GUI.Button(ResizeGUI(new Rect(1900, -410, 98, 98), "cc"),"") && btn_active == true) {
                    print("go prv");
                    if (scroll_move < 0) {
                        btn_active = false;
                        iTween.ValueTo(cube, iTween.Hash("from", scroll_move, "to", scroll_move + (420), "time", 0.3f, "easetype", iTween.EaseType.easeInOutQuad, "onupdatetarget", this.gameObject, "onupdate", "ScrollBtn", "oncomplete", "BtnRightActive", "oncompletetarget", this.gameObject));
                    }
                }
            }
            //bold
            if (archive_loading) {
                GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 6000, 4000), "cc"), white_back);
            }
        }
    }
    //ResizeGUI
    public static Rect ResizeGUI(Rect _rect, string _type) {
        float FinalW;
        float FinalH;
        float FinalX;
        float FinalY;
        Rect FinalRect = new Rect(0, 0, 0, 0);
        if (Screen.width <= Screen.height) {
            FinalW = (Screen.width * _rect.width) / (2560);
            FinalH = (Screen.width * _rect.height) / (2560);
            FinalX = (Screen.width * _rect.x) / (2560);
            FinalY = (Screen.width * _rect.y) / (2560);
        }
        else {
            FinalW = (Screen.height * _rect.width) / (1600);
            FinalH = (Screen.height * _rect.height) / (1600);
            FinalX = (Screen.height * _rect.x) / (1600);
            FinalY = (Screen.height * _rect.y) / (1600);
        }
        if (_type == "lt" || _type == "tl") {
            return new Rect((0 + FinalX), (0 + FinalY), FinalW, FinalH);
        }
        else if (_type == "lb" || _type == "bl") {
            return new Rect((0 + FinalX), (Screen.height - FinalY - FinalH), FinalW, FinalH);
        }
        else if (_type == "rt" || _type == "tr") {
            return new Rect((Screen.width - FinalX - FinalW), (0 + FinalY), FinalW, FinalH);
        }
        else if (_type == "rb" || _type == "br") {
            return new Rect((Screen.width - FinalX - FinalW), (Screen.height - FinalY - FinalH), FinalW, FinalH);
        }
        else if (_type == "cb" || _type == "bc") {
            // Centred anchors subtract only half of the scaled x offset, and Screen.width/2 is
            // integer division, so an odd width loses half a pixel.
            return new Rect(((Screen.width / 2) - (FinalX / 2) - (FinalW / 2)), (Screen.height - FinalY - FinalH), FinalW, FinalH);
        }
        else if (_type == "cc") {
            return new Rect(((Screen.width / 2) - (FinalX / 2) - (FinalW / 2)), ((Screen.height / 2) - (FinalY / 2) - (FinalH / 2)), FinalW, FinalH);
        }
        else if (_type == "ct" || _type == "tc") {
            return new Rect(((Screen.width / 2) - (FinalX / 2) - (FinalW / 2)), (0 + FinalY), FinalW, FinalH);
        }
        else if (_type == "lc" || _type == "cl") {
            return new Rect((0 + FinalX), ((Screen.height / 2) - (FinalY / 2) - (FinalH / 2)), FinalW, FinalH);
        }
        else if (_type == "rc" || _type == "cr") {
            return new Rect((Screen.width - FinalX - FinalW), ((Screen.height / 2) - (FinalY / 2) - (FinalH / 2)), FinalW, FinalH);
        }
        else if (_type == "free") {
            return new Rect((FinalX), (FinalY), FinalW, FinalH);
        }
        return FinalRect;
    }
    /// <summary>
    /// Integer version of the same scaling, truncated: at 1080 pixels tall in landscape, 100
    /// becomes 67. The product Screen.height*_rect is computed in int before dividing.
    /// </summary>
    public static int ResizeINT(int _rect) {
        int FinalW;
        if (Screen.width <= Screen.height) {
            FinalW = ((Screen.width * _rect) / (2560));
        }
        else {
            FinalW = ((Screen.height * _rect) / (1600));
        }
        return FinalW;
    }
}
