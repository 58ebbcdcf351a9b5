/*
 * Tests the start of the app. The splash timing and its fade of bg1 are checked, and so is the
 * first-start copy of bundled files into persistent storage, from a folder and from an Android
 * package. It also covers the coloured layer built in the AR scene and the cameras CameraContainer
 * collects.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The splash, the first start, the coloured layer and the AR cameras.</summary>
public class StartTests
{
    [Fact]
    public void SplashFadesBg1OutThenOpensTheMenu()
    {
        using Session s = new Session().Start();
        // bg1 is fully opaque at 0.9 s, partly faded at 1.8 s, and the menu loads between 2.4 and
        // 2.7 s.
        s.Run("wait 0.9");
        Assert.Equal(1, s.Drawn("bg1").Single().alpha);
        s.Run("wait 0.9");
        Assert.InRange(s.Drawn("bg1").Single().alpha, 0.01f, 0.99f);
        s.Until(() => Engine.SceneName == "Menu");
        Assert.InRange(Time.time, 2.4f, 2.7f);
        Assert.True(Session.Ps1, "PersistentObject outlives the scene load");
    }

    [Fact]
    public void FirstStartCopiesBundledCachesAndKeepsFilesAlreadyThere()
    {
        string streaming = Directory.CreateTempSubdirectory("catalog-assets").FullName;
        // Files from folder A go to the persistent root and files from B go to the cache. A file
        // already in the root, kept.json, is not overwritten.
        Directory.CreateDirectory(Path.Combine(streaming, "A"));
        Directory.CreateDirectory(Path.Combine(streaming, "B"));
        File.WriteAllText(Path.Combine(streaming, "A", "a.json"), "bundled a");
        File.WriteAllText(Path.Combine(streaming, "A", "kept.json"), "bundled");
        File.WriteAllText(Path.Combine(streaming, "B", "b.dat"), "bundled b");
        using Session s = new Session(streaming: streaming);
        Directory.CreateDirectory(s.Persistent);
        File.WriteAllText(Path.Combine(s.Persistent, "kept.json"), "already there");
        s.Start().Run("wait 0.1");

        Assert.Equal("bundled a", File.ReadAllText(Path.Combine(s.Persistent, "a.json")));
        Assert.Equal("already there", File.ReadAllText(Path.Combine(s.Persistent, "kept.json")));
        Assert.Equal("bundled b", File.ReadAllText(Path.Combine(s.Cache, "b.dat")));
        Directory.Delete(streaming, true);
    }

    [Fact]
    public void OnAndroidFirstStartCopiesTheTopLevelCacheFilesFromThePackage()
    {
        using Session s = new Session();
        string package = Path.Combine(s.Root, "app.apk");
        using (ZipArchive zip = ZipFile.Open(package, ZipArchiveMode.Create))
        {
            // Only the top-level files of assets/A and assets/B are copied. sub/nested.json and
            // assets/index.html are not.
            foreach (string name in new[] { "assets/A/a.json", "assets/A/sub/nested.json", "assets/B/b.dat", "assets/index.html" })
                using (StreamWriter w = new StreamWriter(zip.CreateEntry(name).Open())) w.Write("bundled " + name);
        }
        // Settings are changed after the Session is built but before Start, which creates the
        // Player from them.
        s.Settings.Platform = RuntimePlatform.Android;
        s.Settings.DataPath = package;
        s.Start().Run("wait 0.1");

        Assert.Equal(new[] { "a.json" }, Directory.GetFiles(s.Persistent).Select(Path.GetFileName));
        Assert.Equal("bundled assets/B/b.dat", File.ReadAllText(Path.Combine(s.Cache, "b.dat")));
    }

    [Fact]
    public void ColouredLayerHasItsMeshColliderColourLinkAndTweens()
    {
        using Session s = new Session().Start().OpenAR();
        GameObject layer = GameObject.Find("colored_layer_0");
        Assert.True(layer.GetComponent<MeshFilter>().mesh.triangles.Length > 0);
        Assert.Equal(new Vector3(2, 1, 0.02f), layer.GetComponent<BoxCollider>().size);
        Material m = layer.GetComponent<Renderer>().material;
        Assert.Equal(new[] { 0.2f, 0.4f, 0.8f }, new[] { m.color.r, m.color.g, m.color.b });
        Assert.Equal(4002, m.renderQueue);
        // The layer is tilted -10 degrees and parented to parent_cube.
        Assert.Equal(-10, layer.transform.localEulerAngles.z);
        Assert.Same(GameObject.Find("parent_cube").transform, layer.transform.parent);
        LinkButton link = layer.GetComponent<LinkButton>();
        Assert.Equal("http://catalog-shop.example/products-mobile.html", link.link);
        // The LinkButton holds the products page and pctOrTxt 9.
        Assert.Equal(9, link.pctOrTxt);

        // At 1.1 s the layer sits at the origin, fully opaque. By 4.1 s it has moved to (1, 0.5,
        // 0), faded to alpha 0 and been destroyed.
        s.Run("wait 1.1");
        Assert.Equal(new Vector3(0, 0, 0), layer.transform.localPosition);
        Assert.Equal(1, m.color.a);
        s.Run("wait 3");
        Assert.Equal(new Vector3(1, 0.5f, 0), layer.transform.localPosition);
        Assert.Equal(0, m.color.a);
        Assert.Null(GameObject.Find("colored_layer_0"));
    }

    [Fact]
    public void CameraContainerPicksUpTheArCameras()
    {
        using Session s = new Session().Start().OpenAR();
        Camera[] cams = Session.Find<CameraContainer>()._cam;
        // The cloned background camera comes first, then TextureBufferCamera.
        Assert.Equal("BackgroundCamera(Clone)", cams[0].gameObject.name);
        Assert.Equal("TextureBufferCamera", cams[1].gameObject.name);
    }
}
