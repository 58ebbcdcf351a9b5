using UnityEngine;

/// <summary>
/// Sits on a coloured layer's object and hands the messages its tweens send there to the Colored_Layer that made it.
/// </summary>
public class Colored_Layer_Receiver : MonoBehaviour
{
    public Colored_Layer layer;

    void MovingFinished()
    {
        layer.MovingFinished();
    }
}
