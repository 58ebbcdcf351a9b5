using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine is one global state, as Unity's is: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A player run for one test: its own persistent storage and a stand-in server serving a folder
/// that the test fills. Frames run without real-time pacing.
/// </summary>
public sealed class Session : IDisposable
{
    public readonly string Root = Directory.CreateTempSubdirectory("catalog-test").FullName;
    public readonly List<string> Log = new List<string>();
    public readonly Settings Settings;
    public Player Player { get; private set; }

    public Session(bool images = false, string streaming = null, bool serve = true)
    {
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        Directory.CreateDirectory(Served);
        Settings = new Settings
        {
            Server = "localhost:" + port, Serve = serve ? Served : null, Outbox = Path.Combine(Root, "outbox.txt"),
            PersistentDataPath = Persistent, ArchiveIsImage = images,
        };
        Settings.StreamingAssetsPath = streaming ?? Settings.StreamingAssetsPath;
        Engine.Log = line => { lock (Log) Log.Add(line); };
    }

    public string Served => Path.Combine(Root, "served");
    public string Persistent => Path.Combine(Root, "persistent");
    public string Cache => Path.Combine(Persistent, "CacheJasonContent");

    /// <summary>Puts a file on the stand-in server.</summary>
    public Session Serve(string path, string content = "data")
    {
        string file = Path.Combine(Served, path);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, content);
        return this;
    }

    /// <summary>Starts the app in its Splash scene.</summary>
    public Session Start()
    {
        Player = new Player(Settings);
        return this;
    }

    public void Run(params string[] commands)
    {
        foreach (string c in commands) Player.Run(c);
    }

    /// <summary>Runs frames until the condition holds; fails after the given seconds of game time.</summary>
    public void Until(Func<bool> condition, float seconds = 20)
    {
        for (float t = 0; !condition(); t += Player.FrameTime)
        {
            Assert.True(t < seconds, "timed out waiting; log:\n" + string.Join("\n", Log.TakeLast(15)));
            Player.Frame();
            Thread.Sleep(5);
        }
    }

    /// <summary>Goes from the splash to the menu, until its icons are in place.</summary>
    public Session Menu()
    {
        Until(() => Engine.SceneName == "Menu" && Drawn("main_menu_ar").Any(d => d.rect.y == 428.25f));
        return this;
    }

    /// <summary>Opens the AR scene with the menu's button.</summary>
    public Session OpenAR()
    {
        Menu().Tap("main_menu_ar");
        Until(() => Engine.SceneName == "main_test_1");
        Player.Frame();
        return this;
    }

    public IEnumerable<Drawn> Drawn(string name) => Engine.Drawn.Where(d => d.name == name);

    public static UniWebView WebView => Find<UniWebView>();

    public bool Logged(string line) { lock (Log) return Log.Contains(line); }

    /// <summary>Taps the middle of what the last frame drew under this name.</summary>
    public void Tap(string name)
    {
        Rect r = Drawn(name).Last().rect;
        Tap(r.x + r.width / 2, r.y + r.height / 2);
    }

    /// <summary>Taps a GUI point, then runs the frame that draws the result.</summary>
    public void Tap(float x, float y)
    {
        Run(FormattableString.Invariant($"tap {x} {y}"));
        Player.Frame();
    }

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    public static PersistentScript1 Ps1 => GameObject.Find("PersistentObject").GetComponent<PersistentScript1>();

    /// <summary>Ends the run; no script may have thrown during it.</summary>
    public void Dispose()
    {
        string[] errors = Engine.Errors.ToArray();
        Player?.Dispose();
        Engine.Reset();
        Engine.Log = Console.WriteLine;
        Directory.Delete(Root, true);
        Assert.Empty(errors);
    }
}
