using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// The host's part: sets the engine up from the settings, starts the Splash scene and turns
/// commands into touches, the back button, page messages and frames.
/// </summary>
public sealed class Player : IDisposable
{
    public const float FrameTime = 1 / 30f;
    readonly AssetServer server;
    readonly Stopwatch clock = Stopwatch.StartNew();
    /// <summary>Paces each frame to FrameTime of real time.</summary>
    public bool RealTime;

    public Player(Settings settings)
    {
        Engine.Reset();
        Application.persistentDataPath = settings.PersistentDataPath;
        Application.streamingAssetsPath = settings.StreamingAssetsPath;
        Application.platform = settings.Platform;
        Application.dataPath = settings.DataPath;
        Directory.CreateDirectory(Application.persistentDataPath);
        // No request leaves the machine: the server answers the app's other hosts as their proxy.
        HttpClient.DefaultProxy = new WebProxy("http://" + settings.Server);
        if (settings.Serve != null)
            server = new AssetServer(settings.Serve, new Uri("http://" + settings.Server).Port, settings.Outbox);
        Engine.BuildScene = name => Scenes.Build(name, settings);
        Engine.LoadScene("Splash");
    }

    public void Frame()
    {
        Engine.Frame(FrameTime);
        if (!RealTime) return;
        int rest = (int)(FrameTime * 1000 - clock.ElapsedMilliseconds);
        if (rest > 0) Thread.Sleep(rest);
        clock.Restart();
    }

    /// <summary>Runs one command and returns what it prints.</summary>
    public string Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Arg(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        UniWebView view = UnityEngine.Object.FindObjectOfType<UniWebView>();
        switch (w.FirstOrDefault())
        {
            case "tap":
                Vector2 point = new Vector2(Arg(1), Screen.height - Arg(2));
                EasyTouch.Touch(point, Vector2.zero);
                Engine.MouseDown(point);
                Engine.Tap(new Vector2(Arg(1), Arg(2)));
                break;
            case "swipe":
                EasyTouch.Touch(new Vector2(Arg(1), Screen.height - Arg(2)), new Vector2(Arg(3), 0));
                break;
            case "back":
                if (view && view.shown) view.PressBack();
                else Engine.PressEscape();
                break;
            case "page":
                if (view) view.ReceiveMessage(w[1]);
                else return "no web page is open\n";
                break;
            case "wait":
                for (int i = (int)Math.Round(Arg(1) / FrameTime); i > 0 && !Engine.QuitRequested; i--) Frame();
                return "";
            case "screen":
                return Describe();
            case null:
                return "";
            default:
                return "commands: tap X Y, swipe X Y DX, back, page URL, wait S, screen\n";
        }
        Frame();
        return "";
    }

    /// <summary>The scene, what the last frame drew, the web view and the 3D colliders and sounds.</summary>
    public static string Describe()
    {
        StringBuilder s = new StringBuilder("scene " + Engine.SceneName + "\n");
        foreach (Drawn d in Engine.Drawn) s.AppendLine(d.ToString());
        foreach (UniWebView v in UnityEngine.Object.FindObjectsOfType<UniWebView>())
            s.AppendLine("webview " + v.url + (v.shown ? " shown" : " hidden"));
        Camera cam = Camera.main;
        foreach (BoxCollider box in cam ? UnityEngine.Object.FindObjectsOfType<BoxCollider>() : new BoxCollider[0])
        {
            Vector3 c = box.transform.position + box.center, h = box.size * 0.5f;
            Vector3 a = cam.WorldToScreenPoint(c - h), b = cam.WorldToScreenPoint(c + h);
            Material m = box.GetComponent<Renderer>()?.material;
            s.AppendLine(FormattableString.Invariant($"collider {box.gameObject.name} {a.x:0.#},{Screen.height - b.y:0.#},{b.x - a.x:0.#},{b.y - a.y:0.#}")
                + (m == null ? "" : FormattableString.Invariant($" texture {m.mainTexture?.name ?? "none"} alpha {m.color.a:0.##}")));
        }
        foreach (AudioSource a in UnityEngine.Object.FindObjectsOfType<AudioSource>())
            s.AppendLine(FormattableString.Invariant($"audio {a.gameObject.name} {(a.isPlaying ? "playing" : "stopped")} {a.time:0.#}/{a.clip?.length:0.#}"));
        return s.ToString();
    }

    public void Dispose() => server?.Dispose();
}
