/*
 * Tests the AR scene's audio controls: the 2D bar on AudioBar, the 3D box sound_box_0 tapped
 * through the scene, and the timed bench sound sound_1. The handle formulas treat the clip as 30
 * seconds long.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The audio bar, the 3D audio controls and the sound bench.</summary>
public class AudioTests
{
    [Fact]
    public void AudioBarPlaysPausesAndSeeksWhereTheTrackIsTapped()
    {
        using Session s = new Session().Start().OpenAR();
        AudioSource sound = GameObject.Find("AudioBar").GetComponent<AudioSource>();
        s.Tap("play");
        Assert.True(sound.isPlaying);
        Assert.Single(s.Drawn("pause"));
        s.Run("wait 3");
        // The handle follows the time: 398 + time/30 of the 699-pixel track.
        Assert.Equal((int)(398 + sound.time / 30 * 699), s.Drawn("hand_sound").Single().rect.x);

        // The track runs from 398 to 1097: x 747.5 is its middle.
        s.Tap(747.5f, 753);
        // Half of a 30 s clip is 15 s, and the upper bound of 15.1 allows for the tap frame.
        Assert.InRange(sound.time, 15, 15.1f);
        s.Run("wait 0.6");
        Assert.Equal((int)(398 + sound.time / 30 * 699), s.Drawn("hand_sound").Single().rect.x);
        // The progress line is a fraction of 664 pixels. The range 0.5 to 0.55 allows for the time
        // played during the 0.6 s wait.
        Assert.InRange(s.Drawn("progress_line_sound").Single().rect.width, 0.5f * 664, 0.55f * 664);

        s.Tap("pause");
        Assert.False(sound.isPlaying);
        // RDiv opens the save permission popup.
        s.Tap("RDiv");
        Assert.Single(s.Drawn("savePermisionTex"));
    }

    [Fact]
    public void ThreeDControlsToggleThePlayBoxSeekFromTheHitPointAndOpenTheSavePopup()
    {
        using Session s = new Session().Start().OpenAR();
        AudioSource sound = GameObject.Find("sound_box_0").GetComponent<AudioSource>();
        Material box = GameObject.Find("sound_box_0_play").GetComponent<Renderer>().material;
        // (400, 560) hits sound_box_0's play box. Each tap toggles playback and swaps the box
        // texture between pause_texture and play_texture.
        s.Tap(400, 560);
        Assert.True(sound.isPlaying);
        Assert.Equal("pause_texture", box.mainTexture.name);
        s.Tap(400, 560);
        Assert.False(sound.isPlaying);
        Assert.Equal("play_texture", box.mainTexture.name);

        // Pixel 720 is world x 1 on the bar from -2, 4 wide: three quarters of the clip.
        s.Tap(720, 560);
        // 22.5 s is 0.75 × 30.
        Assert.Equal(22.5f, sound.time);
        s.Run("wait 0.6");
        // After the wait, the hand has moved to the world x of the hit point.
        Assert.Equal(1, GameObject.Find("sound_box_0_hand").transform.position.x);

        // (880, 560) hits the 3D save control.
        s.Tap(880, 560);
        Assert.Single(s.Drawn("savePermisionTex"));
    }

    [Fact]
    public void SoundBenchPlaysAfterItsDelayAndStopsAfterSevenSeconds()
    {
        using Session s = new Session().Start().OpenAR();
        // The bench starts within 0.2 s and is still playing at 6.8 s. It has stopped by 7.1 s.
        AudioSource bench = GameObject.Find("sound_1").GetComponent<AudioSource>();
        Assert.False(bench.isPlaying);
        s.Run("wait 0.2");
        Assert.True(bench.isPlaying);
        s.Run("wait 6.6");
        Assert.True(bench.isPlaying);
        s.Run("wait 0.3");
        Assert.False(bench.isPlaying);
    }
}
