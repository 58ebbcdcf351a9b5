using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The archive as a list and as image cards: the cache rule and the download's errors.</summary>
public class ArchiveTests
{
    /// <summary>
    /// With images set, Settings.ArchiveIsImage makes the archive show image cards instead of rows.
    /// The assertion makes sure later taps land on the archive screen and not the AR view.
    /// </summary>
    public static Session Archive(bool images = false)
    {
        Session s = new Session(images);
        s.Start().OpenAR().Tap("archive");
        Assert.Equal("archive", Session.Ps1._gui_state);
        return s;
    }

    /// <summary>
    /// The xml holds "&lt;id/&gt;", so a test can tell which dataset's file reached the cache. A
    /// dat of "" is how the error test makes a download fail. Returning the session lets calls
    /// nest, as in ServeDataset(ServeDataset(s, "pattern"), "issue1").
    /// </summary>
    public static Session ServeDataset(Session s, string id, string dat = "dat")
    {
        s.Serve("asset/dataset/" + id + ".xml", "<" + id + "/>");
        return s.Serve("asset/dataset/" + id + ".dat", dat);
    }

    /// <summary>Chooses an issue, then runs frames until main_test_1 has been built again.</summary>
    static void Choose(Session s, string issue, System.Action eachFrame = null)
    {
        // The current Interface_1 is kept so the loop ends only when Find returns a different
        // object. eachFrame runs before each check, so it sees every frame of the download. The
        // last Frame draws the rebuilt scene.
        Interface_1 before = Session.Find<Interface_1>();
        s.Tap(issue);
        s.Until(() => { eachFrame?.Invoke(); return Session.Find<Interface_1>() != before; });
        s.Player.Frame();
    }

    /// <summary>
    /// Returns the text after the 16-character prefix "numbers_texture_": "numbers_texture_2" gives
    /// "2". It returns null when no number texture is drawn at that x.
    /// </summary>
    static string Drawn(float x) =>
        Engine.Drawn.FirstOrDefault(d => d.rect.x == x && d.name.StartsWith("numbers_texture_"))?.name.Substring(16);

    [Fact]
    public void ChoosingARowDownloadsThePatternAndTheIssueThenReopensTheScene()
    {
        using Session s = Archive();
        ServeDataset(ServeDataset(s, "pattern"), "issue1");
        Assert.Equal(new[] { "Issue 1", "Issue 2", "Issue 3", "Issue 4", "Issue 5" },
            Engine.Drawn.Where(d => d.kind == "text").Select(d => d.name));
        Assert.Equal(4, s.Drawn("redLower").Count());
        var counts = new System.Collections.Generic.HashSet<string>();
        // Records the numbers at x 475 and x 525 on every frame. Two datasets are fetched, pattern
        // and issue1, so the test expects both "1/2" and "2/2" to appear.
        Choose(s, "Issue 1", () => counts.Add(Drawn(475) + "/" + Drawn(525)));

        Assert.Contains("1/2", counts);
        Assert.Contains("2/2", counts);
        // The "_1" in the cache name is the dataset version, which matches DataSetVersion "1"
        // below.
        Assert.Equal("<issue1/>", File.ReadAllText(Path.Combine(s.Cache, "issue1_1.xml")));
        Assert.Equal("dat", File.ReadAllText(Path.Combine(s.Cache, "pattern_1.dat")));
        PersistentScript1 ps1 = Session.Ps1;
        Assert.Equal(new[] { "pattern", "issue1" }, ps1.DataSetID);
        Assert.Equal(new[] { "1", "1" }, ps1.DataSetVersion);
        Assert.Equal(new[] { "Patterns", "Issue 1" }, ps1.PersianName);
        Assert.Equal("interface_1", ps1._gui_state);
        s.Tap("archive");
        Assert.Single(s.Drawn("redHigher"));
    }

    [Fact]
    public void OnlyADatasetWithBothFilesCachedIsNotDownloaded()
    {
        using Session s = Archive();
        Directory.CreateDirectory(s.Cache);
        // Pattern and issue2 have both files cached. Issue3 has only its xml, so Issue 3 must
        // download, and with nothing served it ends on the no-internet error.
        foreach (string f in new[] { "pattern_1.xml", "pattern_1.dat", "issue2_1.xml", "issue2_1.dat", "issue3_1.xml" })
            File.WriteAllText(Path.Combine(s.Cache, f), "cached");
        // The server has nothing: a download would fail.
        Choose(s, "Issue 2");
        Assert.Equal(new[] { "pattern", "issue2" }, Session.Ps1.DataSetID);

        s.Tap("archive");
        s.Tap("Issue 3");
        s.Until(() => s.Drawn("error_1_no_internet_text").Any());
    }

    [Fact]
    public void DownloadErrorsShowTheirScreenAndOkLetsAnotherRowBeChosen()
    {
        using Session s = Archive();
        // The empty dat makes the issue3 download fail with error 2. Neither of its files is then
        // left in the cache, not even the xml.
        ServeDataset(ServeDataset(s, "pattern"), "issue3", dat: "");
        s.Tap("Issue 3");
        s.Until(() => s.Drawn("error_2_during_download_text").Any());
        Assert.False(File.Exists(Path.Combine(s.Cache, "issue3_1.xml")));
        Assert.False(File.Exists(Path.Combine(s.Cache, "issue3_1.dat")));
        // (640, 525) is the OK button of the error screen. After OK the back_pixel overlay is gone
        // and _touched is false, so another row can be chosen.
        s.Tap(640, 525);
        Assert.Empty(s.Drawn("back_pixel"));
        Assert.False(Session.Find<ArchiveController>()._touched);

        s.Tap("archive");
        // Issue 4 is not served at all, so it gives the no-internet error. OK on that error
        // returns the state to interface_1.
        s.Tap("Issue 4");
        s.Until(() => s.Drawn("error_1_no_internet_text").Any());
        s.Tap(640, 525);
        Assert.Empty(s.Drawn("back_pixel"));
        Assert.Equal("interface_1", Session.Ps1._gui_state);
    }

    [Fact]
    public void BackButtonAndDeviceBackReturnToTheArView()
    {
        using Session s = Archive();
        // The on-screen bazgasht button and the device "back" command both lead to interface_1.
        s.Tap("bazgasht");
        Assert.Equal("interface_1", Session.Ps1._gui_state);
        s.Tap("archive");
        s.Run("back");
        Assert.Equal("interface_1", Session.Ps1._gui_state);
    }

    [Fact]
    public void ImageCardsSlideByOneCardWithArrowsAndSwipesAndACardDownloads()
    {
        using Session s = Archive(images: true);
        ArchiveController archive = Session.Find<ArchiveController>();
        Assert.Equal(new[] { "archiveImage_0", "archiveImage_1", "archiveImage_2", "archiveImage_3" },
            Engine.Drawn.Where(d => d.name.StartsWith("archiveImage")).Select(d => d.name));
        // On the first card the left arrow is drawn at half alpha.
        Assert.Equal(0.5f, s.Drawn("left_b").Single().alpha);

        // After the 0.4 s slide, one step has moved scroll_move by -420 and cur_img to 1, and
        // archiveImage_4 is now drawn. A swipe of +80 goes back one card and a swipe of -80 goes
        // forward one card.
        s.Tap("right_b");
        s.Run("wait 0.4");
        Assert.Equal((-420, 1), (archive.scroll_move, archive.cur_img));
        Assert.Single(s.Drawn("archiveImage_4"));
        s.Run("swipe 640 500 80", "wait 0.4");
        Assert.Equal((0, 0), (archive.scroll_move, archive.cur_img));
        s.Run("swipe 640 500 -80", "wait 0.4");
        Assert.Equal((-420, 1), (archive.scroll_move, archive.cur_img));

        ServeDataset(ServeDataset(s, "pattern"), "issue2");
        // Card 1 loads issue2, so card i opens issue i+1.
        Choose(s, "archiveImage_1");
        Assert.Equal(new[] { "pattern", "issue2" }, Session.Ps1.DataSetID);
    }
}
