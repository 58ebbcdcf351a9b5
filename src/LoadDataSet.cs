using UnityEngine;

/// <summary>
/// Keeps the list of active datasets in PersistentScript1.
/// </summary>
public class LoadDataSet : MonoBehaviour
{
    /// <summary>
    /// Deactivates every active dataset, so a choice in the archive leaves exactly the ones it
    /// adds: the pattern set and the chosen issue.
    /// </summary>
    public void DeactiveAllDataSet()
    {
        PersistentScript1 ps1 = GameObject.Find("PersistentObject").GetComponent<PersistentScript1>();
        ps1.DataSetID.Clear();
        ps1.DataSetVersion.Clear();
        ps1.PersianName.Clear();
    }
}
