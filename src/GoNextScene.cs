/*
 * Splash screen: draws bg1 full-screen while fading its alpha from 1 to 0, then loads the Menu
 * scene asynchronously. Start launches an iTween value tween on cube that sends each value from
 * 100 down to 0 to BG1Opacity on this object. BG1Opacity scales the value to a 0..1 alpha that
 * OnGUI applies each frame, and NextSen is the tween's completion callback. ResizeGUI uses the
 * same scaling and anchoring as the one in DownloadToSaveOnGallery.
 */
using UnityEngine;

public class GoNextScene : MonoBehaviour
{
    public Texture2D spinner;
    public bool spinner_loading = false;

    public Texture2D mahsol_header;
    public Texture2D mahsol_parket;
    public Texture2D mahsol_kaghaz;
    public Texture2D mahsol_proje;
    public Texture2D main_menu_back;


    public Texture2D mainback;
    public bool parket = false;
    public bool mahsol_proj = false;
    public bool is_kaghaz = false;
    public bool is_main_menu_open = true;

    bool is_setting_open = false;
    bool is_mahsol_open = false;
    public Texture2D setting_back;
    public Texture2D setting_center;

    public Texture2D back_btn;

    public Texture2D main_menu_mojodi;
    public Texture2D main_menu_sabtenam;
    public Texture2D main_menu_sefaresh;
    public Texture2D main_menu_mahsolat;
    public Texture2D main_menu_moarefi;
    public Texture2D main_menu_ar;
    float icon_pak = 0;
    public Texture2D main_menu_icon_pack2;
    public Texture2D main_menu_icon_pack;
    public Texture2D backpxl;
    public Texture2D splash;

    int icon1move = -4000;
    int icon2move = 4000;
    int icon3move = -4000;

    public GameObject cube;
    /// <summary>
    /// Alpha OnGUI uses for bg1. It starts at 1, so the background is fully visible during the
    /// tween's delay.
    /// </summary>
    float bg_1_opac = 1;
    public Texture2D bg1;
    public Texture2D bg2;
    public Texture2D bg3;
    float bg_2_opac = 0;
    float bg_3_opac = 0;
    Color temp_color;
    /// <summary>
    /// The value is assigned to the float field before dividing, so the division is done in
    /// floating point. For example, 50 becomes 0.5, where integer division 50 / 100 would give 0.
    /// </summary>
    void BG1Opacity(int newValue)
    {
        bg_1_opac = newValue;

        bg_1_opac = bg_1_opac / 100;
    }

    /// <summary>
    /// Called by iTween through the "oncomplete" name. The Menu scene has to be included in the
    /// build for the load to find it.
    /// </summary>
    void NextSen()
    {


        Application.LoadLevelAsync("Menu");
    }
    void Start()
    {

        // The fade waits 1 second, then runs for 1.5 seconds with an ease-out curve. The callbacks
        // are found by the method names "BG1Opacity" and "NextSen" on this object, so renaming
        // either method breaks the fade or the scene change without a compile error.
        iTween.ValueTo(cube, iTween.Hash("from", 100, "to", 0, "time", 1.5f, "delay", 1f, "easetype", iTween.EaseType.easeOutQuad, "onupdatetarget", gameObject, "onupdate", "BG1Opacity", "oncomplete", "NextSen", "oncompletetarget", gameObject));

    }



    void OnGUI()
    {
        // GUI.color is saved and restored so the fading alpha applies only to bg1 and not to
        // anything drawn after it.
        temp_color = GUI.color;
        GUI.color = new Color(1, 1, 1, bg_1_opac);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg1);
        GUI.color = temp_color;

        if (is_main_menu_open == true)
        {



        }





    }

    /// <summary>
    /// Scales design units by Screen.width/2560 in portrait or Screen.height/1600 in landscape,
    /// then anchors by _type. An unrecognised code returns a zero rectangle. For example, on a
    /// 1080x1920 portrait screen the scale is 0.421875, so Rect(0, 0, 1280, 800) with "ct" becomes
    /// 540 by 337.5 at x = 540 - 0 - 270 = 270, y = 0.
    /// </summary>
    public static Rect ResizeGUI(Rect _rect, string _type)
    {
        float Rect_width = 0;
        float Rect_height = 0;
        float Rect_x = 0;
        float Rect_y = 0;
        Rect temp_rect = new Rect(0, 0, 0, 0);
        // Equal width and height count as portrait here as well.
        if (Screen.width <= Screen.height) // if portrait 
        {
            Rect_width = Screen.width * _rect.width / 2560f;
            Rect_height = Screen.width * _rect.height / 2560f;
            Rect_x = Screen.width * _rect.x / 2560f;
            Rect_y = Screen.width * _rect.y / 2560f;
        }
        else // if landscape
        {
            Rect_width = Screen.height * _rect.width / 1600f;
            Rect_height = Screen.height * _rect.height / 1600f;
            Rect_x = Screen.height * _rect.x / 1600f;
            Rect_y = Screen.height * _rect.y / 1600f;
        }
        if (_type == "lt" || _type == "tl")
        {
            temp_rect = new Rect(0 + Rect_x, 0 + Rect_y, Rect_width, Rect_height);
        }
        else if (_type == "lb" || _type == "bl")
        {
            temp_rect = new Rect(0 + Rect_x, Screen.height - Rect_y - Rect_height, Rect_width, Rect_height);
        }
        else if (_type == "rt" || _type == "tr")
        {
            temp_rect = new Rect(Screen.width - Rect_x - Rect_width, 0 + Rect_y, Rect_width, Rect_height);
        }
        else if (_type == "rb" || _type == "br")
        {
            temp_rect = new Rect(Screen.width - Rect_x - Rect_width, Screen.height - Rect_y - Rect_height, Rect_width, Rect_height);
        }
        else if (_type == "cb" || _type == "bc")
        {
            temp_rect = new Rect((Screen.width / 2) - (Rect_x / 2) - (Rect_width / 2), Screen.height - Rect_y - Rect_height, Rect_width, Rect_height);
        }
        else if (_type == "cc")
        {
            temp_rect = new Rect((Screen.width / 2) - (Rect_x / 2) - (Rect_width / 2), (Screen.height / 2) - (Rect_y / 2) - (Rect_height / 2), Rect_width, Rect_height);
        }
        else if (_type == "ct" || _type == "tc")
        {
            temp_rect = new Rect((Screen.width / 2) - (Rect_x / 2) - (Rect_width / 2), 0 + Rect_y, Rect_width, Rect_height);
        }
        else if (_type == "lc" || _type == "cl")
        {
            temp_rect = new Rect(0 + Rect_x, (Screen.height / 2) - (Rect_y / 2) - (Rect_height / 2), Rect_width, Rect_height);
        }
        else if (_type == "rc" || _type == "cr")
        {
            temp_rect = new Rect(Screen.width - Rect_x - Rect_width, (Screen.height / 2) - (Rect_y / 2) - (Rect_height / 2), Rect_width, Rect_height);
        }
        else if (_type == "free")
        {
            // "free" applies the scaling with no anchoring, placing the rectangle from the
            // top-left corner.
            temp_rect = new Rect(Rect_x, Rect_y, Rect_width, Rect_height);
        }
        return temp_rect;
    }
}
