/*
 * Tests the files that the save popups write into persistent/CatalogMedia, named catalog_ plus the
 * source name. ConfirmSave taps RDiv and then (294, 452), the popup's confirm button. (593, 452)
 * is the popup's other button.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Saving audio, slideshow images and video into the media folder.</summary>
public class SaveTests
{
    static string Media(Session s) => Path.Combine(s.Persistent, "CatalogMedia");

    static void ConfirmSave(Session s)
    {
        s.Tap("RDiv");
        s.Tap(294, 452);
    }

    [Fact]
    public void ConfirmingTheAudioPopupSavesTheMp3AndShowsSuccessForThreeSeconds()
    {
        using Session s = new Session().Serve("asset/demo/audio3.mp3", "mp3 bytes");
        s.Start().OpenAR();
        ConfirmSave(s);
        s.Until(() => s.Drawn("audioSavedSuccesfullyTex").Any());
        Assert.Equal("mp3 bytes", File.ReadAllText(Directory.GetFiles(Media(s), "catalog_*.mp3").Single()));
        // weHavePopUp stays set while the success message shows and is cleared after three
        // seconds.
        Assert.True(Session.Find<Interface_1>().weHavePopUp);
        s.Run("wait 3.1");
        Assert.Empty(s.Drawn("audioSavedSuccesfullyTex"));
        Assert.False(Session.Find<Interface_1>().weHavePopUp);
    }

    [Fact]
    public void AudioAndSlideshowFallBackThroughTheirFormats()
    {
        using Session s = new Session().Serve("asset/demo/audio3.wave", "wave")
            .Serve("asset/demo/slide1.jpg").Serve("asset/demo/slide2.jpeg").Serve("asset/demo/slide3.png");
        s.Start().OpenAR();
        ConfirmSave(s);
        s.Until(() => s.Drawn("audioSavedSuccesfullyTex").Any());
        Assert.Single(Directory.GetFiles(Media(s), "*.wave"));
        s.Run("wait 3.1");

        Session.Find<DownloadToSaveOnGallery>().DownloadAndSaveSlidShowOnGallery(3, 0, 3);
        s.Player.Frame();
        s.Tap(294, 452);
        s.Until(() => s.Drawn("savedSuccesfullyTex").Any());
        // One file is saved for each served format.
        Assert.Equal(new[] { ".jpeg", ".jpg", ".png", ".wave" }, Directory.GetFiles(Media(s)).Select(Path.GetExtension).OrderBy(e => e));
    }

    [Fact]
    public void NoAudioOnTheServerShowsError2AndTheOtherButtonDownloadsNothing()
    {
        using Session s = new Session().Start().OpenAR();
        s.Tap("RDiv");
        // The other button closes the popup without downloading, and the overlay is gone within
        // 0.5 s.
        s.Tap(593, 452);
        Assert.Empty(s.Drawn("savePermisionTex"));
        s.Run("wait 0.5");
        Assert.Empty(s.Drawn("back_pixel"));

        ConfirmSave(s);
        // Nothing is served, so the confirmed download ends in error 2 and the folder stays empty.
        s.Until(() => s.Drawn("error_2_during_download_text").Any());
        s.Tap(640, 525);
        Assert.Empty(s.Drawn("back_pixel"));
        Assert.Empty(Directory.GetFiles(Media(s)));
    }

    [Fact]
    public void VideoSaveCopiesTheCachedMp4IntoTheMediaFolder()
    {
        using Session s = new Session().Start().OpenAR();
        // The video is taken from the cache as video3.mp4 and copied to catalog_video3.mp4.
        File.WriteAllText(Path.Combine(s.Cache, "video3.mp4"), "video");
        Session.Find<DownloadToSaveOnGallery>().SaveVideoOnGallery(3, 0);
        Assert.Equal("video", File.ReadAllText(Path.Combine(Media(s), "catalog_video3.mp4")));
    }
}
