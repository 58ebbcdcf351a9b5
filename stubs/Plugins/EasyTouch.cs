// Stand-in for the EasyTouch plug-in: its static touch events and the Gesture they carry. The
// player program raises a touch with Touch; the picked object comes from a raycast of Camera.main.
// Own code written from the app's callers; only the members they use.
using System;
using UnityEngine;

public class Gesture
{
    /// <summary>Screen point, y up from the bottom of the screen.</summary>
    public Vector2 position;
    public Vector2 deltaPosition;
    public int touchCount = 1;
    public GameObject pickObject;

    public Vector3 GetTouchToWordlPoint(float z, bool worldZ) =>
        Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, z));
}

public static class EasyTouch
{
    public static event Action<Gesture> On_TouchStart, On_TouchDown, On_TouchUp, On_Cancel, On_Cancel2Fingers;

    /// <summary>One finger: down at a screen point (y up), dragged by delta, then up.</summary>
    public static void Touch(Vector2 position, Vector2 delta)
    {
        Raise(On_TouchStart, position, Vector2.zero);
        Raise(On_TouchDown, position + delta, delta);
        Raise(On_TouchUp, position + delta, Vector2.zero);
    }

    static void Raise(Action<Gesture> handlers, Vector2 position, Vector2 delta)
    {
        Camera cam = Camera.main;
        RaycastHit hit = default;
        bool picked = cam && Physics.Raycast(cam.ScreenPointToRay(position), out hit, float.MaxValue);
        Gesture g = new Gesture { position = position, deltaPosition = delta, pickObject = picked ? hit.collider.gameObject : null };
        foreach (Action<Gesture> handler in handlers?.GetInvocationList() ?? new Delegate[0])
        {
            try { handler(g); }
            catch (Exception ex) { Debug.Log("EasyTouch handler failed: " + ex); }
        }
    }
}
