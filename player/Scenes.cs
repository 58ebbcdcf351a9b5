using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the app's scenes as the editor's scene files would: objects, components and inspector
/// values, with blank placeholder textures named after their fields.
/// </summary>
public static class Scenes
{
    /// <summary>Archive rows as the archive lists them: [0] title, [1] version, [2] dataset id.</summary>
    public static readonly string[][] Issues =
    {
        new[] { "Issue 1", "1", "issue1" }, new[] { "Issue 2", "1", "issue2" }, new[] { "Issue 3", "1", "issue3" },
        new[] { "Issue 4", "1", "issue4" }, new[] { "Issue 5", "1", "issue5" },
    };
    public static readonly string[] Pattern = { "Patterns", "1", "pattern" };
    public const string Target = "target1";

    public static void Build(string name, Settings settings)
    {
        switch (name)
        {
            case "Splash":
                PersistentScript1 ps1 = new GameObject("PersistentObject").AddComponent<PersistentScript1>();
                ps1.domain = settings.Server;
                ps1.serverAccessKey = "demo";
                ps1.magazineIDNumbers = new[] { "1" };
                ps1.archiveIsImage = settings.ArchiveIsImage;
                ps1.mediaFolderName = "CatalogMedia";
                ps1.mediaNameForSaving = "catalog";
                new GameObject("CopyCache").AddComponent<CopyCacheStreamingAssetsFiles>();
                Textured(new GameObject("Splash").AddComponent<GoNextScene>()).cube = new GameObject("cube");
                break;
            case "Menu":
                GameObject menu = new GameObject("Main_menu");
                Textured(menu.AddComponent<Main_menu>()).cube = new GameObject("cube");
                menu.AddComponent<Html_test>();
                break;
            case "main_test_1":
                BuildAR();
                break;
        }
    }

    static void BuildAR()
    {
        GameObject ar = new GameObject("ARCamera") { tag = "MainCamera" };
        ar.AddComponent<Camera>();
        ar.transform.position = new Vector3(0, 0, -10);
        // The AR SDK's cameras.
        new GameObject("BackgroundCamera(Clone)").AddComponent<Camera>();
        new GameObject("TextureBufferCamera").AddComponent<Camera>();

        GameObject gui = new GameObject("GUICamera");
        Camera guiCamera = gui.AddComponent<Camera>();
        guiCamera.depth = -10;
        ArchiveController archive = Textured(gui.AddComponent<ArchiveController>());
        archive.cube = new GameObject("cube");
        archive.scroll_move = 0;
        archive.archiveImage = Textures("archiveImage", Issues.Length);
        ProgressBar bar = Textured(gui.AddComponent<ProgressBar>());
        bar.numbers_texture = Textures("numbers_texture", 101);
        bar.y1 = -250; bar.y2 = -450; bar.yy0 = bar.yy1 = -650; bar.xx1 = -300; bar.xx7 = -100;
        bar.xx2 = 300; bar.xx3 = 400; bar.xx4 = 500; bar.xx10 = 100; bar.y_error = 300; bar.y_OK = -500;
        new GameObject("CameraContainer").AddComponent<CameraContainer>()._cam[3] = guiCamera;

        GameObject ui = new GameObject("Interface");
        Interface_1 interface1 = ui.AddComponent<Interface_1>();
        interface1.archiveLayer = Issues;
        interface1.archive_layer_size = Issues.Length;
        interface1.archiveLayer2 = new[] { Pattern };
        interface1.archive_layer_size2 = 1;
        interface1.archiveDataSetExist = Issues.Select(row => row[2] != "issue5").ToArray();
        ui.AddComponent<LoadDataSet>();
        Textured(ui.AddComponent<DownloadToSaveOnGallery>());

        AudioClip clip = AudioClip.Create("clip", 44100 * 30, 1, 44100, false);
        GameObject audioBar = new GameObject("AudioBar");
        AudioSource barSound = audioBar.AddComponent<AudioSource>();
        barSound.clip = clip;
        audioBar.AddComponent<GUITimebarController>().ad = barSound;

        // The tracker has found the target, and main1 holds its content.
        PersistentScript1 ps1 = GameObject.Find("PersistentObject").GetComponent<PersistentScript1>();
        ps1.current_name_tracker = ps1.current_name_tracker2222222222 = Target;
        main1 content = new GameObject("Main1_Container_" + Target).AddComponent<main1>();
        content.w_s_obj = Enumerable.Range(0, 5).Select(e => new[]
            { new[] { "audio" + e, "video" + e, "", "", "", "", "slide1", "slide2", "slide3" } }).ToArray();

        // The 3D audio controls main1 builds for an audio content: seek bar, handle, play/pause, save.
        GameObject seek = Box("sound_box_0", new Vector3(0, -2, 0), new Vector3(4, 0.4f, 0.2f));
        AudioSource sound = seek.AddComponent<AudioSource>();
        sound.clip = clip;
        fwd_bcw_sound seekBar = seek.AddComponent<fwd_bcw_sound>();
        seekBar.ad = sound;
        seekBar.lft = -2;
        seekBar.w = 4;
        GameObject hand = new GameObject("sound_box_0_hand");
        hand.transform.position = new Vector3(-2, -2, -0.2f);
        GameObject play = Box("sound_box_0_play", new Vector3(-3, -2, 0), new Vector3(0.6f, 0.6f, 0.2f));
        play_pause_button_touch playPause = Textured(play.AddComponent<play_pause_button_touch>());
        playPause.ad = sound;
        playPause.play_pause_gameObject = play;
        playPause.hand_gameObject = hand;
        play.AddComponent<MeshRenderer>().material = new Material { name = "box", mainTexture = playPause.play_texture };
        Box("sound_box_0_save", new Vector3(3, -2, 0), new Vector3(0.6f, 0.6f, 0.2f)).AddComponent<RDivTouched>();
        sound_test_bench bench = new GameObject("sound_bench").AddComponent<sound_test_bench>();
        bench.ac = clip;
        bench.num = 1;

        // A coloured layer with a link, with the parameters main1 passes.
        GameObject parent = new GameObject("parent_cube");
        parent.transform.position = new Vector3(0, 2, 0);
        float[] f = new float[40];
        f[2] = 2; f[3] = 1; f[4] = -1; f[5] = 0.5f; f[10] = 10;
        f[11] = f[12] = f[13] = f[14] = f[15] = f[16] = 1;
        f[18] = 1000; f[19] = 2000; f[20] = 1000; f[8] = 1; f[9] = -0.5f;
        f[21] = 1; f[28] = 0.2f; f[29] = 0.4f; f[30] = 0.8f; f[31] = 0.9f; f[32] = 0.2f;
        string[] s = { "easeOutQuad", "easeInQuad", "", "http://catalog-shop.example/products-mobile.html", "", "0,1", "0,1", "a,b", "c,d" };
        new Colored_Layer(0, 0, 0, 0, 2, 1, 0, Textures("layer_texture", 6), f, s, new int[0], parent);
    }

    static GameObject Box(string name, Vector3 position, Vector3 size)
    {
        GameObject box = new GameObject(name);
        box.transform.position = position;
        box.AddComponent<BoxCollider>().size = size;
        return box;
    }

    /// <summary>Gives every empty Texture2D field a blank placeholder named after the field.</summary>
    static T Textured<T>(T script) where T : Component
    {
        foreach (FieldInfo field in typeof(T).GetFields().Where(f => f.FieldType == typeof(Texture2D) && f.GetValue(script) == null))
            field.SetValue(script, new Texture2D(1, 1) { name = field.Name });
        return script;
    }

    static Texture2D[] Textures(string name, int count) =>
        Enumerable.Range(0, count).Select(i => new Texture2D(1, 1) { name = name + "_" + i }).ToArray();
}
