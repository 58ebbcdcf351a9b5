// Stand-in for the iTween plug-in: ValueTo, MoveTo and FadeTo run per frame on their target object
// (as a component of it, so they stop with it) and send onupdate and oncomplete by method name.
// Own code written from the app's callers; only the members they use.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, easeInBounce, easeOutBounce,
        easeInOutBounce, easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic,
        easeInOutElastic, punch
    }

    string kind;
    Hashtable args;
    float elapsed, delay, time, from, to;
    Vector3 start;
    bool begun;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void ValueTo(GameObject target, Hashtable args) => Add(target, "value", args);
    public static void MoveTo(GameObject target, Hashtable args) => Add(target, "move", args);
    public static void FadeTo(GameObject target, Hashtable args) => Add(target, "fade", args);

    static void Add(GameObject target, string kind, Hashtable args)
    {
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = args;
        t.delay = Number("delay", args, 0);
        t.time = Number("time", args, 1);
    }

    static float Number(string key, Hashtable args, float otherwise) =>
        args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

    GameObject Target(string key) => args[key] as GameObject ?? gameObject;

    Material Material => gameObject.GetComponent<Renderer>()?.material;

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!begun)
        {
            begun = true;
            bool local = args["islocal"] is true;
            start = local ? transform.localPosition : transform.position;
            from = kind == "fade" ? Material?.color.a ?? 1 : Number("from", args, 0);
            to = Number(kind == "fade" ? "alpha" : "to", args, 0);
        }
        float p = time <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / time);
        float e = Ease(args["easetype"] is EaseType type ? type : EaseType.easeOutExpo, p);
        if (kind == "value")
        {
            if (args["onupdate"] is string update) Target("onupdatetarget").SendMessage(update, from + (to - from) * e);
        }
        else if (kind == "move")
        {
            Vector3 v = start;
            if (args.ContainsKey("x")) v.x = start.x + (Number("x", args, 0) - start.x) * e;
            if (args.ContainsKey("y")) v.y = start.y + (Number("y", args, 0) - start.y) * e;
            if (args["islocal"] is true) transform.localPosition = v; else transform.position = v;
        }
        else if (Material != null)
        {
            Color c = Material.color;
            c.a = from + (to - from) * e;
            Material.color = c;
        }
        if (p < 1) return;
        Destroy(this);
        if (args["oncomplete"] is string complete) Target("oncompletetarget").SendMessage(complete, null);
    }

    /// <summary>
    /// The eased fraction for p in 0..1: In, Out and InOut of the quad to quint, sine, expo, circ
    /// and bounce curves. Back, elastic, spring and punch, which overshoot, follow the quad curve.
    /// </summary>
    static float Ease(EaseType type, float p)
    {
        string n = type.ToString();
        if (type == EaseType.linear) return p;
        Func<float, float> ease = n.Contains("Cubic") ? x => x * x * x
            : n.Contains("Quart") ? x => x * x * x * x
            : n.Contains("Quint") ? x => x * x * x * x * x
            : n.Contains("Sine") ? x => 1 - MathF.Cos(x * MathF.PI / 2)
            : n.Contains("Expo") ? x => x == 0 ? 0 : MathF.Pow(2, 10 * (x - 1))
            : n.Contains("Circ") ? x => 1 - MathF.Sqrt(1 - x * x)
            : n.Contains("Bounce") ? x => 1 - Bounce(1 - x)
            : x => x * x;
        if (n.StartsWith("easeInOut")) return p < 0.5f ? ease(2 * p) / 2 : 1 - ease(2 - 2 * p) / 2;
        if (n.StartsWith("easeIn")) return ease(p);
        return 1 - ease(1 - p);
    }

    static float Bounce(float x) =>
        x < 1 / 2.75f ? 7.5625f * x * x
        : x < 2 / 2.75f ? 7.5625f * (x -= 1.5f / 2.75f) * x + 0.75f
        : x < 2.5f / 2.75f ? 7.5625f * (x -= 2.25f / 2.75f) * x + 0.9375f
        : 7.5625f * (x -= 2.625f / 2.75f) * x + 0.984375f;
}
