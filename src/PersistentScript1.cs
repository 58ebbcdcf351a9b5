using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The app's state. It lives on the object named PersistentObject, which is kept across scene
/// loads, so the other scripts find it by that name.
/// </summary>
public class PersistentScript1 : MonoBehaviour
{
    public string domain;
    public string serverAccessKey;
    public string[] magazineIDNumbers;
    public int currentMagazine;

    // "interface_1" is the AR view, "archive" the archive screen.
    public string _gui_state = "interface_1";
    public bool archiveIsImage = false;
    public bool is_setting_on = false;
    public bool Main_Camera_Above = false;

    public string mediaFolderName;
    public string mediaNameForSaving;

    // Name of the tracked target; its content is on "Main1_Container_" + current_name_tracker2222222222.
    public string current_name_tracker;
    public string current_name_tracker2222222222;

    // Active datasets, index-aligned: id, version and display name.
    public List<string> DataSetID = new List<string>();
    public List<string> DataSetVersion = new List<string>();
    public List<string> PersianName = new List<string>();
    public List<int> patternIndexForDownload = new List<int>();

    public Dictionary<string, string> jsonInRamDic = new Dictionary<string, string>();
    public Dictionary<string, GameObject> main1ContainerInRamDic = new Dictionary<string, GameObject>();

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
