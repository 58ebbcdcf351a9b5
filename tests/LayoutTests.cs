/*
 * Calls the public static ResizeGUI of each listed script by reflection and expects every script
 * to give the same results. The scale is the short screen side over 1600 in landscape and over
 * 2560 in portrait. Position and size are both scaled, then placed by the anchor.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>ResizeGUI, the layout rule every screen rests on, in each script that has it.</summary>
public class LayoutTests
{
    public static TheoryData<Type> Scripts => new TheoryData<Type>(typeof(GoNextScene), typeof(Main_menu),
        typeof(Html_test), typeof(ArchiveController), typeof(ProgressBar), typeof(DownloadToSaveOnGallery), typeof(GUITimebarController));

    /// <summary>
    /// ResizeGUI takes a Rect and an anchor string and returns a Rect.
    /// </summary>
    static Rect Resize(Type script, float x, float y, float w, float h, string anchor) =>
        (Rect)script.GetMethod("ResizeGUI", BindingFlags.Public | BindingFlags.Static).Invoke(null, new object[] { new Rect(x, y, w, h), anchor });

    [Theory]
    [MemberData(nameof(Scripts))]
    public void AnchorsScaleByTheShortSideAndUnknownAnchorsGiveAnEmptyRect(Type script)
    {
        // The engine lets Screen be set, and the test resets it to 1280x800 because the engine
        // state is shared between tests.
        Screen.width = 1280; Screen.height = 800;
        // Landscape: 800/1600 = 0.5, so (100,60,400,200) becomes offsets 50,30 and size 200x100.
        (string anchor, float x, float y)[] expected =
        {
            ("lt", 50, 30), ("tl", 50, 30), ("lb", 50, 670), ("rt", 1030, 30), ("rb", 1030, 670), ("cb", 515, 670),
            ("cc", 515, 335), ("ct", 515, 30), ("lc", 50, 335), ("rc", 1030, 335), ("free", 50, 30),
        };
        // Centred anchors follow half the screen minus half the size minus half the scaled offset.
        // For x that is 640 − 100 − 25 = 515, and for y it is 400 − 50 − 15 = 335.
        foreach (var e in expected)
            Assert.Equal(new Rect(e.x, e.y, 200, 100), Resize(script, 100, 60, 400, 200, e.anchor));
        Assert.Equal(new Rect(0, 0, 0, 0), Resize(script, 100, 60, 400, 200, "middle"));

        // Portrait: 800/2560 = 0.3125.
        Screen.width = 800; Screen.height = 1280;
        // For "rb": x = 800 − 125 − 31.25 = 643.75 and y = 1280 − 62.5 − 18.75 = 1198.75.
        Assert.Equal(new Rect(643.75f, 1198.75f, 125, 62.5f), Resize(script, 100, 60, 400, 200, "rb"));
        Screen.width = 1280; Screen.height = 800;
    }

    [Fact]
    public void ResizeIntTruncates()
    {
        Screen.width = 1920; Screen.height = 1080;
        // 1080/1600 = 0.675, so 100 × 0.675 = 67.5, which becomes 67.
        Assert.Equal(67, ArchiveController.ResizeINT(100));
        Screen.width = 1280; Screen.height = 800;
    }
}
