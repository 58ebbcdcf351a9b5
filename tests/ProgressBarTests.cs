/*
 * Tests the ProgressBar overlay. Overlay raises its camera depth to 10 so the overlay draws and
 * takes taps, and a cancel sets it back to -10. ShowMain1Download places a live WWW at
 * web_obj[0][0][0] of main1 and shows that download with indexes 0, 0, 0. Each Show call is
 * followed by a frame so its screen is drawn before the test checks or taps it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The download and progress overlay, its displays and what each cancel id resets.</summary>
public class ProgressBarTests
{
    static ProgressBar Overlay()
    {
        ProgressBar bar = Session.Find<ProgressBar>();
        bar.GetComponent<Camera>().depth = 10;
        return bar;
    }

    /// <summary>Shows main1's download of a served file, as main1 would.</summary>
    static WWW ShowMain1Download(Session s, int downloadNum, int currentNum)
    {
        WWW download = new WWW("http://" + s.Settings.Server + "/audio.mp3");
        main1 content = Session.Find<main1>();
        // web_obj is a three-level jagged array, and the overlay reads the download through the
        // indexes passed next.
        content.web_obj = new[] { new[] { new[] { download } } };
        Overlay().ShowDownloadProgressBar(content, 0, 0, 0, downloadNum, currentNum);
        return download;
    }

    [Fact]
    public void CancelDuringADownloadStopsItAndClearsTheOverlay()
    {
        using Session s = ArchiveTests.Archive();
        ArchiveTests.ServeDataset(ArchiveTests.ServeDataset(s, "pattern"), "issue1");
        Interface_1 scene = Session.Find<Interface_1>();
        s.Tap("Issue 1");
        // Cancel is tapped before the download can finish. The scene is not rebuilt, even a second
        // later, and the issue's dat is not cached.
        s.Tap("cancel");
        Assert.Empty(s.Drawn("back_pixel"));
        Assert.False(Session.Find<ArchiveController>()._touched || Session.Ps1.Main_Camera_Above);
        s.Run("wait 1");
        Assert.Same(scene, Session.Find<Interface_1>());
        Assert.False(File.Exists(Path.Combine(s.Cache, "issue1_1.dat")));
        Assert.Equal("interface_1", Session.Ps1._gui_state);
    }

    [Fact]
    public void EveryDisplayDrawsItsScreen()
    {
        using Session s = new Session().Serve("audio.mp3", "0123456789");
        s.Start().OpenAR();
        WWW download = ShowMain1Download(s, 3, 2);
        ProgressBar bar = Session.Find<ProgressBar>();
        s.Until(() => download.isDone);
        s.Player.Frame();
        // The counts 2 and 3 and the finished percentage 100 are drawn as number textures. They
        // are sorted as strings.
        Assert.Equal(new[] { "numbers_texture_100", "numbers_texture_2", "numbers_texture_3" },
            Engine.Drawn.Where(d => d.name.StartsWith("numbers")).Select(d => d.name).OrderBy(n => n));
        Assert.False(Session.Find<Interface_1>().audio_gui_is_enable);

        bar.ShowLoadProgressBar(8, 3);
        s.Player.Frame();
        Assert.Single(s.Drawn("loading_text"));
        // 3 of 8 is 37.5%, and 37 is drawn.
        Assert.Equal("numbers_texture_37", Engine.Drawn.Single(d => d.name.StartsWith("numbers")).name);

        bar.ShowVirtualLoadProgressBar(4);
        s.Run("wait 1");
        Rect fill = s.Drawn("full_box").Single().rect, box = s.Drawn("empty_box1").Single().rect;
        // One second into a four-second virtual load, the right edge of the fill lies between 10%
        // and 90% of the box.
        Assert.InRange(fill.x + fill.width - box.x, 0.1f * box.width, 0.9f * box.width);

        bar.ShowErrore3("main1_id");
        s.Player.Frame();
        Assert.Single(s.Drawn("error_3_during_load_text"));
        bar.ShowErrore4("main1_id");
        s.Player.Frame();
        Assert.Single(s.Drawn("error_4_server_not_available"));
    }

    [Fact]
    public void CancelIdsDecideWhatTheButtonsReset()
    {
        using Session s = new Session().Serve("audio.mp3", "0123456789");
        s.Start().OpenAR();
        Session.Ps1.jsonInRamDic["target1"] = "{}";
        ShowMain1Download(s, 0, 0);
        ProgressBar bar = Session.Find<ProgressBar>();
        s.Player.Frame();
        // Cancelling a main1 download removes Main1_Container_target1 and parent_cube, empties
        // jsonInRamDic, lowers the camera to -10 and turns the audio GUI back on.
        s.Tap("cancel");
        Assert.False(GameObject.Find("Main1_Container_target1") || GameObject.Find("parent_cube"));
        Assert.Empty(Session.Ps1.jsonInRamDic);
        Assert.Equal(-10, bar.GetComponent<Camera>().depth);
        Assert.True(Session.Find<Interface_1>().audio_gui_is_enable);

        Session.Ps1._gui_state = "archive";
        // For archive_image_download, OK returns the state to interface_1.
        Overlay().ShowErrore1("archive_image_download");
        s.Player.Frame();
        s.Tap(640, 525);
        Assert.Equal("interface_1", Session.Ps1._gui_state);

        Overlay().ShowErrore2("no_such_id");
        s.Player.Frame();
        // With an unknown id, no 700-wide button is drawn.
        Assert.DoesNotContain(Engine.Drawn, d => d.kind == "button" && d.rect.width == 700);

        Interface_1 scene = Session.Find<Interface_1>();
        // For pano, OK rebuilds the scene, so a new Interface_1 exists.
        Overlay().ShowErrore3("pano");
        s.Player.Frame();
        s.Tap(640, 525);
        Assert.NotSame(scene, Session.Find<Interface_1>());
    }
}
