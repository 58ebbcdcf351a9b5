using UnityEngine;

/// <summary>
/// The AR scene's interface. It holds the archive: archiveLayer has a row per issue and
/// archiveLayer2 the shared pattern set, each row [0] title, [1] version, [2] dataset id. Its one
/// button opens the archive screen while the AR view is showing.
/// </summary>
public class Interface_1 : MonoBehaviour
{
    public string[][] archiveLayer;
    public string[][] archiveLayer2;
    public int archive_layer_size;
    public int archive_layer_size2;
    public bool[] archiveDataSetExist;
    // Row of the issue whose dataset is active, -1 when none is.
    public int currentDataSetIndex = -1;

    public bool touched = false;
    public bool weHavePopUp = false;
    public bool audio_gui_is_enable = true;

    private PersistentScript1 ps1;

    void Start()
    {
        ps1 = GameObject.Find("PersistentObject").GetComponent<PersistentScript1>();
        FindObjectOfType<ArchiveController>().title = System.Array.ConvertAll(archiveLayer, row => row[0]);
        for (int i = 0; i < archive_layer_size; i++)
        {
            if (ps1.DataSetID.Contains(archiveLayer[i][2]))
            {
                currentDataSetIndex = i;
            }
        }
    }

    void OnGUI()
    {
        if (ps1._gui_state == "interface_1" && GUI.Button(ArchiveController.ResizeGUI(new Rect(50, 50, 400, 200), "rt"), "archive"))
        {
            ps1._gui_state = "archive";
        }
    }
}
