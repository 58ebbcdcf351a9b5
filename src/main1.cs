using UnityEngine;

/// <summary>
/// A tracked target's content, on the object "Main1_Container_" + the target's name.
/// w_s_obj[element][instance] holds the content's ids: [0] audio, [1] video, [6 + i] the
/// slideshow's images; web_obj holds the requests that download them.
/// </summary>
public class main1 : MonoBehaviour
{
    public string[][][] w_s_obj;
    public WWW[][][] web_obj;
}
