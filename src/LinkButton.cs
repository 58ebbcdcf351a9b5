using UnityEngine;

/// <summary>
/// A link on a content layer: keeps what the layer gives it.
/// </summary>
public class LinkButton : MonoBehaviour
{
    public float linkType;
    public string link;
    public Texture2D[] textures;
    public float linkValue;
    public GameObject parent;
    public float[] margins;
    public float layerValue;
    public float[] x;
    public float[] y;
    public string[] list1;
    public string[] list2;
    public int instantNumber;
    public int pctOrTxt;

    public void SetParameter(float _linkType, string _link, Texture2D[] _textures, float _linkValue, GameObject _parent, float[] _margins, float _layerValue, float[] _x, float[] _y, string[] _list1, string[] _list2)
    {
        linkType = _linkType;
        link = _link;
        textures = _textures;
        linkValue = _linkValue;
        parent = _parent;
        margins = _margins;
        layerValue = _layerValue;
        x = _x;
        y = _y;
        list1 = _list1;
        list2 = _list2;
    }
}
