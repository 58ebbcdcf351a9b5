/*
 * Draws a scaled IMGUI menu every frame and chooses what to show from bool flags: a main page of
 * six tiles with three corner icons, a second page of three tiles, a no-internet popup and a
 * rotating spinner overlay. Start runs iTween value tweens whose callbacks slide the tile rows in
 * and fade the corner icons in. Most tile presses start CheckInternetAccess with a category number
 * together with FalseSpinner. A successful request sets the public flag for that category, and a
 * failed one raises the popup. ResizeGUI maps rectangles from a 2560 by 1600 reference layout to
 * the real screen around an anchor code.
 */
using UnityEngine;
using System.Collections;

public class Main_menu : MonoBehaviour {
	

	public Texture2D no_internet;
	public GUISkin smcms_style;

	public Texture2D spinner;
	public bool spinner_loading=false;
	/// <summary>
	/// Vertical offsets in reference units, added to each tile's Y. They start far off-screen and
	/// are tweened to 0 by Start.
	/// </summary>
	private int icon1move=-4000;
	private int icon2move=4000;
	private int icon3move=-4000;
	private PersistentScript1 ps1 ;
	private bool show_no_internet_pop=false;
	private bool internet_pop=false;
	private int cach_size_text;
	private string savecache=string.Empty;
	public Texture2D mahsol_header;
	public Texture2D mahsol_parket;
	public Texture2D mahsol_kaghaz;
	
	public Texture2D mahsol_proje;
	public bool is_main_menu_open=true;
	public Texture2D main_menu_back;
	public Texture2D mainback;
	
	public GameObject cube;
	
	public bool parket=false;
	public bool mahsol_proj=false;
	public bool is_kaghaz =false;
	
	private bool is_setting_open=false;
	private bool is_mahsol_open=false;
	public Texture2D setting_back;
	public Texture2D setting_center;
	public Texture2D back_btn;
	
	public Texture2D main_menu_mojodi;
	public Texture2D main_menu_sabtenam;
	public Texture2D main_menu_sefaresh;
	public Texture2D main_menu_mahsolat;
	public Texture2D main_menu_moarefi;
	public Texture2D main_menu_ar;
	private bool is_online=true;
	public Texture2D main_menu_icon_pack2;
	public Texture2D exit_icon;
	public bool contactus_is_open=false;
	public Texture2D main_menu_icon_pack;
	/// <summary>
	/// Alpha for the corner icons in the range 0 to 1, written by Icons_opacity.
	/// </summary>
	private float icon_pak=0f;
	
	private Color temp_color;
	
	/// <summary>
	/// iTween passes values from 0 to 100. Storing into the float before dividing keeps the
	/// division fractional: 50 becomes 0.5, where int division would give 0.
	/// </summary>
	private void Icons_opacity(int newValue)
	{
		icon_pak=newValue;
		icon_pak=icon_pak/100;
	}
	/// <summary>
	/// iTween calls these by the names given in Start, so each name and its int parameter must stay
	/// as they are.
	/// </summary>
	private void Icon1Move(int newValue)
	{
		icon1move=newValue;
	}
	private void Icon2Move(int newValue)
	{
		icon2move=newValue;
	}
	private void Icon3Move(int newValue)
	{
		icon3move=newValue;
	}
	
	private void PopFalse ()
	{
		internet_pop=false;
	}
	
	private void Pop ()
	{
		internet_pop=true;
	}
	/// <summary>
	/// CheckInternetAccess and the button handlers below set these to true. No shown code sets them
	/// back to false.
	/// </summary>
	public bool is_about_us=false, is_employment=false, is_registration=false,is_repreresen=false,
				is_inventory=false, is_agency=false;
	void Start () {
		
		// Needs a scene object named PersistentObject carrying PersistentScript1.
		// CheckInternetAccess reads its domain, key and magazine fields.
		ps1 = GameObject.Find ("PersistentObject").GetComponent<PersistentScript1>();
		
		// All four tweens run on cube for 1.5 s after a 0.5 s delay. Their values are pushed to
		// this gameObject through onupdatetarget.
		iTween.ValueTo (cube, iTween.Hash ("from", 0, "to", 100, "time", 1.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutQuad,
				"onupdatetarget", this.gameObject, "onupdate", "Icons_opacity", "oncomplete", "alaki", "oncompletetarget", this.gameObject));
		
		// Bounce ease from -4000 to 0. The two other row tweens do the same, one of them from
		// +4000, so the rows arrive from opposite sides.
		iTween.ValueTo (cube, iTween.Hash("from", -4000, "to", 0, "time", 1.5f, "delay",0.5f, "easetype", iTween.EaseType.easeInOutBounce, 
				"onupdatetarget", this.gameObject, "onupdate", "Icon1Move", "oncomplete", "alaki", "oncompletetarget", this.gameObject));
		
		iTween.ValueTo (cube, iTween.Hash("from", 4000, "to", 0, "time", 1.5f, "delay",0.5f, "easetype", iTween.EaseType.easeInOutBounce,
				"onupdatetarget", this.gameObject, "onupdate", "Icon2Move", "oncomplete", "alaki", "oncompletetarget", this.gameObject));
		
		iTween.ValueTo (cube, iTween.Hash("from", -4000, "to", 0, "time", 1.5f, "delay",0.5f, "easetype", iTween.EaseType.easeInOutBounce,
				"onupdatetarget", this.gameObject, "onupdate", "Icon3Move", "oncomplete", "alaki", "oncompletetarget", this.gameObject));
	}
	
	void OnGUI() 
	{	
		// ------- style setting
		GUI.skin = smcms_style;
		// Saved so each tinted draw below can restore the colour it found.
		temp_color = GUI.color;
		
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), main_menu_back);
		
		// The main page shows only while neither the settings page nor the second page is open.
		if(is_main_menu_open&&!is_setting_open&&!is_mahsol_open)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),main_menu_back);
			// Each tile is a texture plus an empty-label button on the same rect, so the texture
			// is the visible face of the click area. The top row uses offset +550 and the bottom
			// row -550; under "cc" a positive Y moves a tile up.
			GUI.DrawTexture(ResizeGUI(new Rect(1200,icon1move+550,394,435),"cc"),main_menu_sefaresh);
			if(GUI.Button(ResizeGUI(new Rect(1200,icon1move+550,394,435),"cc"), string.Empty))
			{
				print("namayande");
				// The check runs on its own, while FalseSpinner clears the spinner after 4 s
				// whatever the request's outcome.
				StartCoroutine(CheckInternetAccess(1));
				StartCoroutine(FalseSpinner());
				spinner_loading=true;
			}
			GUI.DrawTexture(ResizeGUI(new Rect(0,icon2move+550,413,445),"cc"),main_menu_mojodi);
			if(GUI.Button(ResizeGUI(new Rect(0,icon2move+550,413,445),"cc"),string.Empty))
			{
				print("mowjudi kala");
				StartCoroutine(CheckInternetAccess(2));
				StartCoroutine(FalseSpinner());
				spinner_loading=true;
			}
			GUI.DrawTexture(ResizeGUI(new Rect(-1200,icon3move+550,427,442),"cc"),main_menu_sabtenam);
			if(GUI.Button(ResizeGUI(new Rect(-1200,icon3move+550,427,442),"cc"),string.Empty))
			{
				print("sabtenam");
				StartCoroutine(CheckInternetAccess(3));
				StartCoroutine(FalseSpinner());
				spinner_loading=true;
			}
			GUI.DrawTexture(ResizeGUI(new Rect(1200,icon1move-550,490,437),"cc"),main_menu_ar);
			if(GUI.Button(ResizeGUI(new Rect(1200,icon1move-550,490,437),"cc"),string.Empty))
			{
				print("ar");
				// The scene loads only when no spinner is showing and internet_pop is false. Only
				// Pop and PopFalse change internet_pop.
				if(!spinner_loading&&!internet_pop)
				{
					Application.LoadLevelAsync("main_test_1");
				}
			}
			GUI.DrawTexture(ResizeGUI(new Rect(0,icon2move-550,438,443),"cc"),main_menu_moarefi);
			if(GUI.Button(ResizeGUI(new Rect(0,icon2move-550,438,443),"cc"),string.Empty))
			{
				print("moarefi");
				
				// Html_test must be on this same GameObject, or GetComponent returns null here.
				GetComponent<Html_test>().show_html=false;
				StartCoroutine(FalseSpinner());
				is_about_us=true;
				spinner_loading=true;
			}
			GUI.DrawTexture(ResizeGUI(new Rect(-1200,icon3move-550,333,438),"cc"),main_menu_mahsolat);
			if(GUI.Button(ResizeGUI(new Rect(-1200,icon3move-550,333,438),"cc"),string.Empty))
			{
				print("mahsolat");
				is_mahsol_open=true;
			}
			
			// A 250-unit corner hit area. The 168-unit icon drawn at offset 50 below sits inside
			// it.
			if(GUI.Button(ResizeGUI(new Rect(0,0,250,250),"lb"),string.Empty))
			{
				print("setting");
				// Stops a second level load from starting while the spinner is showing.
				if(!spinner_loading)
				{
					spinner_loading=true;
					ps1.is_setting_on=true;
					Application.LoadLevelAsync("main_test_1");
				}
			}
			
			if(GUI.Button(ResizeGUI(new Rect(0,0,250,250),"rb"),string.Empty))
			{
				print("3rd_icon");
				
				GetComponent<Html_test>().show_html=false;
				StartCoroutine(FalseSpinner());
				contactus_is_open=true;
				spinner_loading=true;
			}
			
			if(GUI.Button(ResizeGUI(new Rect(0,0,250,250),"lt"),string.Empty))
			{
				print("exit app");
				Application.Quit();
			}
			// Each corner icon is drawn with the tweened alpha, then the saved colour is restored.
			GUI.color = new Color(1, 1, 1, icon_pak);
			
			GUI.DrawTexture(ResizeGUI(new Rect(50,50,168,168),"lb"),main_menu_icon_pack);
			
			GUI.color=temp_color;
			GUI.color = new Color(1, 1, 1, icon_pak);
			
			GUI.DrawTexture(ResizeGUI(new Rect(50,50,168,168),"rb"),main_menu_icon_pack2);
			
			GUI.color=temp_color;
			GUI.color = new Color(1, 1, 1, icon_pak);
			
			GUI.DrawTexture(ResizeGUI(new Rect(50,50,168,168),"lt"),exit_icon);
			
			GUI.color=temp_color;
		}
		
		// This check does not depend on is_main_menu_open, so the second page draws whenever its
		// flag is set.
		if(is_mahsol_open)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), setting_back);
			GUI.DrawTexture(ResizeGUI(new Rect(0,100,1620,272),"ct"),mahsol_header);
			
			GUI.DrawTexture(ResizeGUI(new Rect(150,155,213,98),"tl"),back_btn);
			// GUI.Button is evaluated first, so a click is consumed even while the spinner blocks
			// closing.
			if(GUI.Button(ResizeGUI(new Rect(150,130,170,170),"tl"),string.Empty)&&!spinner_loading)
			{
				is_mahsol_open=false;
			}
			
			GUI.DrawTexture(ResizeGUI(new Rect(-1300,0,384,435),"cc"),mahsol_kaghaz);
			if(GUI.Button(ResizeGUI(new Rect(-1300,0,384,435),"cc"),string.Empty))
			{
				print("kaghaz");
				// Categories 4 to 6 map to is_kaghaz, mahsol_proj and parket in
				// CheckInternetAccess.
				StartCoroutine(CheckInternetAccess(4));
				StartCoroutine(FalseSpinner());
				spinner_loading=true;
			}
			
			GUI.DrawTexture(ResizeGUI(new Rect(0,0,684,451),"cc"),mahsol_proje);
			if(GUI.Button(ResizeGUI(new Rect(0,0,684,451),"cc"),string.Empty))
			{
				print("mahsol_proj");
				StartCoroutine(CheckInternetAccess(5));
				StartCoroutine(FalseSpinner());
			
				spinner_loading=true;
			}
			
			GUI.DrawTexture(ResizeGUI(new Rect(1300,0,374,450),"cc"),mahsol_parket);
			if(GUI.Button(ResizeGUI(new Rect(1300,0,374,450),"cc"),string.Empty))
			{
				print("parket");
				
				StartCoroutine(CheckInternetAccess(6));
				spinner_loading=true;
				StartCoroutine(FalseSpinner());
			}
		}
		if(show_no_internet_pop)
		{
			GUI.color = new Color(1, 1, 1, 1);
			// A transparent full-screen button, so a click anywhere dismisses the popup.
			if(GUI.Button(new Rect(0,0,Screen.width,Screen.height), string.Empty))
			{
				print("close");
				show_no_internet_pop=false;
			}
			GUI.DrawTexture(ResizeGUI(new Rect(0,0,1071,257),"cc"),no_internet);
			GUI.color=temp_color;
		}
		// Spinner overlay. Its full-screen buttons let any click dismiss it before FalseSpinner
		// does.
		if(spinner_loading)
		{
			GUI.color = new Color(1, 1, 1, 1);
			if(GUI.Button(new Rect(0,0,Screen.width,Screen.height), string.Empty))
			{
				print("close");
				spinner_loading=false;
			}
			
			GUI.depth = -10;
			Matrix4x4 matrixBackup = GUI.matrix;
			// The angle grows 4 degrees per rendered frame, so speed follows frame rate: frame 90
			// gives 360.
			float a =(float)Time.frameCount*4; //rotation Speed
			Rect spinner_pos= ResizeGUI(new Rect(0,0,250,250),"cc");
			GUIUtility.RotateAroundPivot(a, spinner_pos.center);
			GUI.DrawTexture(spinner_pos, spinner);
			// Restoring the matrix keeps the rotation from affecting later drawing.
			GUI.matrix = matrixBackup;
			
			if(GUI.Button(new Rect(0,0,Screen.width,Screen.height), string.Empty))
			{
				print("close");
				spinner_loading=false;
			}
			GUI.color=temp_color;
		}
	}
	/// <summary>
	/// Each press starts its own timer, so an earlier timer can clear a spinner started by a later
	/// press.
	/// </summary>
	private IEnumerator FalseSpinner()
	{
		yield return new WaitForSeconds(4);
		spinner_loading=false;
	}
	private IEnumerator CheckInternetAccess(int cat)
	{
		print("check internet");
		// The URL is built from ps1.domain, the access key and the current magazine's ID.
		// currentMagazine must be a valid index into magazineIDNumbers.
		WWW www_net_check = new WWW("http://" + ps1.domain + "/asset/json_data/" + ps1.serverAccessKey + "__" + ps1.magazineIDNumbers[ps1.currentMagazine] + "__0__ative_archive.php");
		yield return www_net_check;
		// Only reachability matters: a null error counts as online, and the response body is never
		// read.
		if (www_net_check.error == null)
		{
			print("has internet");
			show_no_internet_pop=false;
			GetComponent<Html_test>().show_html=false;
			#region check online service
			// 1 sets is_agency, 2 is_inventory, 3 is_registration, 4 is_kaghaz, 5 mahsol_proj and
			// 6 parket. Any other value sets nothing.
			switch (cat)
			{
			case 1:
				is_agency=true;
				break;
			case 2:
				is_inventory=true;
				break;
			case 3:
				is_registration=true;
				break;
			case 4:
				is_kaghaz=true;
				break;
			case 5:
				mahsol_proj=true;
				break;
			case 6:
				parket=true;
				break;
			}
			#endregion
		}
		else
		{
			print("no internet");
			show_no_internet_pop=true;
			print(www_net_check.url);
		}
		// Releases the request in both the success and the failure branch.
		www_net_check.Dispose();
	}
	/// <summary>
	/// Scales by Screen.width/2560 when the screen is portrait or square, otherwise by
	/// Screen.height/1600. On a 1280x800 landscape screen the factor is 0.5, so Rect(0,0,250,250)
	/// with "cc" gives size 125 at (577.5, 337.5).
	/// </summary>
	public static Rect ResizeGUI(Rect _rect, string _type)
	{
		float FinalWidth, FinalHeight, FinalX, FinalY;
		Rect ReturnRect = new Rect(0, 0, 0, 0);
		if(Screen.width<=Screen.height)
		{
			FinalWidth = (Screen.width * _rect.width) / 2560;
			FinalHeight = (Screen.width * _rect.height) / 2560;
			FinalX = (Screen.width * _rect.x) / 2560;
			FinalY = (Screen.width * _rect.y) / 2560;
		}
		else
		{
			FinalWidth = (Screen.height * _rect.width) / 1600;
			FinalHeight = (Screen.height * _rect.height) / 1600;
			FinalX = (Screen.height * _rect.x) / 1600;
			FinalY = (Screen.height * _rect.y) / 1600; 
		}
		//***lt***lb***lc***rc***rt***rb***cc
		if (_type == "lt" || _type == "tl")
		{
			ReturnRect = new Rect(0 + FinalX, 0 + FinalY, FinalWidth, FinalHeight);
		}
		else if (_type == "lb" || _type == "bl")
		{
			ReturnRect = new Rect(0 + FinalX, Screen.height - FinalY - FinalHeight, FinalWidth, FinalHeight);
		}
		else if (_type == "rt" || _type == "tr")
		{
			ReturnRect = new Rect(Screen.width - FinalX - FinalWidth, 0 + FinalY, FinalWidth, FinalHeight);
		}
		else if (_type == "rb" || _type == "br")
		{
			ReturnRect = new Rect(Screen.width - FinalX - FinalWidth, Screen.height - FinalY - FinalHeight, FinalWidth, FinalHeight);
		}
		else if (_type == "cb" || _type == "bc")
		{
			ReturnRect = new Rect((Screen.width / 2) - (FinalX / 2) - (FinalWidth / 2), Screen.height - FinalY - FinalHeight, FinalWidth, FinalHeight);
		}
		else if (_type == "cc")
		{
			// The centre anchors subtract half the scaled offset. Rect(1200,...) on that 1280x800
			// screen lands 300 pixels left of centre, so positive X moves left and negative X
			// moves right.
			ReturnRect = new Rect((Screen.width / 2) - (FinalX / 2) - (FinalWidth / 2), (Screen.height / 2) - (FinalY / 2) - (FinalHeight / 2), FinalWidth, FinalHeight);
		}
		else if (_type == "ct" || _type == "tc")
		{
			ReturnRect = new Rect((Screen.width / 2) - (FinalX / 2) - (FinalWidth / 2), 0 + FinalY, FinalWidth, FinalHeight);
		}
		else if (_type == "lc" || _type == "cl")
		{
			ReturnRect = new Rect(0 + FinalX, (Screen.height / 2) - (FinalY / 2) - (FinalHeight / 2), FinalWidth, FinalHeight);
		}
		else if (_type == "rc" || _type == "cr")
		{
			ReturnRect = new Rect(Screen.width - FinalX - FinalWidth, (Screen.height / 2) - (FinalY / 2) - (FinalHeight / 2), FinalWidth, FinalHeight);
		}
		else if (_type == "free")
		{
			// "free" applies the scale with no anchoring.
			ReturnRect = new Rect(FinalX, FinalY, FinalWidth, FinalHeight);
		}
		
		// Unrecognized anchor codes fall through to the zero-size rect created at the top.
		return ReturnRect;
	}
}
