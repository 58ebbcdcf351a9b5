/*
 * Draws a full-screen IMGUI overlay that shows download or load progress, error messages, and
 * cancel or OK buttons. Callers invoke one of the Show methods, which stores the data source (a
 * WWW, a main1 array slot, or item counts) and a cancel_id, then sets the string state. Each OnGUI
 * pass draws the branch for that state, but only while the attached camera's depth is above 9; the
 * Show methods never change that depth. The buttons dispose the download, reset flags on other
 * components, drop camera depths to -10 and set state back to null. ResizeGUI maps
 * reference-layout rectangles to screen pixels for every drawn element.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour {
	public Texture2D download_logo;
	public Texture2D yellow;
	public Texture2D blue;
	public int x1;
	public int x2;
	public int x3;
	public int x4;
	/// <summary>
	/// y1 places the status text and y2 the empty track and the fill group, both centred through
	/// ResizeGUI "cc".
	/// </summary>
	public int y1;
	public int y2;
	public int y3;
	public int y4;
	public int w1;
	/// <summary>
	/// xx1 and xx7 with yy0 place the percent sign and the percentage digit; xx2, xx3 and xx4 with
	/// yy1 place the total count, the slash and the current count.
	/// </summary>
	public int xx1;
	public int xx2;
	public int xx3;
	public int xx4;
	public int xx5;
	public int xx6;
	public int xx7;
	/// <summary>
	/// Offset of the cancel texture and button from the bottom edge, anchored with "cb".
	/// </summary>
	public int xx10;
	public int yy1;
	public int yy0;
	/// <summary>
	/// y_error positions error texts 1 to 3; x_OK and y_OK position the OK hit area on the error
	/// screens.
	/// </summary>
	public int y_error;
	public int x_OK;
	public int y_OK;
	public Texture2D naghsh;
	public Texture2D LCadr;
	public Texture2D RCadr;
	public Texture2D cancel;
	public Texture2D bg;
	public Texture2D bg2;
	public Texture2D logo;
	public Texture2D back_pixel;
	public Texture2D khatevasat;
	public Texture2D downloading_text;
	public Texture2D loading_text;
	public Texture2D loading_text_2;
	public Texture2D error_1_no_internet_text;
	public Texture2D error_2_during_download_text;
	public Texture2D error_3_during_load_text;
	public Texture2D error_4_server_not_available;
	public Texture2D empty_box1;
	public Texture2D full_box;
	public Texture2D left_right_mask;

	/// <summary>
	/// Indexed by download_item_number, current_number and the percentage lookup; that lookup
	/// reaches index 100 when progress is exactly 1, so the array needs at least 101 entries.
	/// </summary>
	public Texture2D[] numbers_texture;
	public Texture2D percent_texture;
	public Texture2D slash_texture;

	public Texture2D obsatia;

	public GUIStyle style1;
	public GUIStyle style2;
	public GUISkin smcms_style;
	/// <summary>
	/// Total item count; its digit texture is drawn in the two multi-item download states.
	/// </summary>
	private int download_item_number;
	private int load_item_number;
	/// <summary>
	/// Set by the download and load Show methods; the download states draw it as a digit, and
	/// ShowLoadProgressBar also uses it to compute percent.
	/// </summary>
	private int current_number;
	/// <summary>
	/// Load fraction computed in ShowLoadProgressBar, capped at 1 and read only in the "has_load"
	/// state.
	/// </summary>
	private float percent;

	//download from main1
	private int[] index=new int[3];

	//download from normal download
	public string state=null;

	/// <summary>
	/// Picks which button branch a state draws; a value that matches no branch in that state draws
	/// no button at all, leaving the overlay with no way to close it.
	/// </summary>
	private string cancel_id;
	private main1 m1;
	private WWW WWW_normal_download;
	private WWW www_standard_multi;

	/// <summary>
	/// Target GameObject for the iTween value tweens, created once in Start.
	/// </summary>
	private GameObject itween_container;
    /// <summary>
    /// Fill fraction from 0 to 1 written by the tween callback and drawn in the virtual load state.
    /// </summary>
    private float x_new;
	/// <summary>
	/// Interface_1's audio_gui_is_enable value saved by the Show methods before they clear it; some
	/// button branches write it back.
	/// </summary>
	private bool prev_audio_gui_is_enable;
	/// <summary>
	/// Start resets state to null, so a Show call made on this component before Start runs would be
	/// wiped out.
	/// </summary>
	void Start () {
		//-----------PersistentScript1--->
		ps1=GameObject.Find("PersistentObject").GetComponent<PersistentScript1>();
		//<-----------

		//-----------Virtual Load--->
		itween_container=new GameObject("itween_container");
		//<-----------

		state=null;
	}
	private PersistentScript1 ps1;
	void Update () {

	}
	/// <summary>
	/// GUI.depth -2 sets this overlay's draw order relative to other OnGUI scripts that use a
	/// higher depth value.
	/// </summary>
	void OnGUI(){
		GUI.skin=smcms_style;
		GUI.depth=-2;

		// The camera depth acts as the visibility switch: the button branches hide the overlay by
		// setting this depth to -10.
		if(GetComponent<Camera>().depth>9)
		{
			// back_pixel is stretched over the whole screen behind the panel, the logo and the
			// state content.
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),back_pixel);
			GUI.DrawTexture(ResizeGUI(new Rect(0,300,1209,300),"ct"),bg);
			GUI.DrawTexture(ResizeGUI(new Rect(0,0,465,196),"cc"),download_logo);
			// A switch on a null string selects the default case, so a null state still draws the
			// loading text while the camera is above depth 9.
			switch(state)
			{
			case "has_download_from_main1":
				// The fill texture slides inside a clipping group: x is -1265 + progress*1265, so
				// at progress 0 it lies fully outside the group, at 0.5 the right half shows
				// across about 632 units, and at 1 it covers the group.
				GUI.DrawTexture(ResizeGUI(new Rect(0,y2,1305,50),"cc"),empty_box1);
				GUI.BeginGroup(ResizeGUI(new Rect(-15,y2,1275,20),"cc"));
				GUI.DrawTexture(ResizeGUI(new Rect(-1265+(m1.web_obj[index[0]][ index[1]][ index[2]].progress)*1265,0,1265,20),"tl"),full_box);
				GUI.EndGroup();
				GUI.DrawTexture(ResizeGUI(new Rect(0,y1,330,44),"cc"),downloading_text);
				GUI.DrawTexture(ResizeGUI(new Rect(xx7+50,yy0,200,100),"cc"),yellow);
				GUI.DrawTexture(ResizeGUI(new Rect(xx4-100,yy1,200,100),"cc"),blue);
				GUI.DrawTexture(ResizeGUI(new Rect(xx1,yy0,160,110),"cc"),percent_texture);
				// Draws the total count directly from numbers_texture, so download_item_number
				// must be a valid index.
				GUI.DrawTexture(ResizeGUI(new Rect(xx2,yy1,160,110),"cc"),numbers_texture[download_item_number]);
				GUI.DrawTexture(ResizeGUI(new Rect(xx3,yy1,160,110),"cc"),slash_texture);
				// Stops at the first k at or above current_number; for 0 to 99 that is
				// current_number itself, a negative value shows digit 0, and 100 or more draws
				// nothing.
				for(int k=0;k<100;k++)
				{
					if(current_number <=k)
					{
						GUI.DrawTexture(ResizeGUI(new Rect(xx4,yy1,160,110),"cc"),numbers_texture[k]);
						break;
					}
				}
				// Finds the first k with progress < (k+1)/100, which is the whole percentage:
				// 0.375 gives k 37, 0.999 gives 99, and exactly 1.0 gives 100.
				for(int k=0;k<100+1;k++)
				{
					if((m1.web_obj[index[0]][index[1]][index[2]].progress) <( (k+1) /100f))
					{
						GUI.DrawTexture(ResizeGUI(new Rect(xx7,yy0,160,110),"cc"),numbers_texture[k]);
						break;
					}
				}
				
				GUI.DrawTexture(ResizeGUI(new Rect(0,xx10,555,97),"cb"),cancel);
				// The transparent button is 900x300 while the cancel texture is 555x97, giving a
				// larger touch area around the same anchor.
				if(GUI.Button(ResizeGUI(new Rect(0,xx10,900,300),"cb"),"",style1)){
					// Disposes the request in main1's array and clears the slot before the RAM
					// containers and main1 objects are removed.
					m1.web_obj[index[0]][index[1]][index[2]].Dispose();
					m1.web_obj[index[0]][index[1]][index[2]]=null;

					//-----------Clear Container in RAM--->
					ps1.jsonInRamDic.Clear();
					ps1.main1ContainerInRamDic.Clear();
					ps1.current_name_tracker=null;
					main1[] a=FindObjectsOfType<main1>();
					Destroy(GameObject.Find("parent_cube"));
					foreach(main1 item in a){
						Destroy(item.gameObject);
					}
					//<-----------
					//desable main camera
					GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth=-10;
					//change persistent main camera variable to false so it wont draw in wrong time  
					GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above=false;
					//this progress bar off
					state=null;
					//audio gui
					if(prev_audio_gui_is_enable){
						FindObjectOfType<Interface_1>().audio_gui_is_enable=true;
					}
					else{
						FindObjectOfType<Interface_1>().audio_gui_is_enable=false;
					}
				}
				break;
			// Same bar and digit layout as the main1 state, but reads progress from the WWW passed
			// in by ShowStandardMultiDownloadProgressBar.
			case "has_standard_multi_download":
				GUI.DrawTexture(ResizeGUI(new Rect(0,y2,1305,50),"cc"),empty_box1);
				GUI.BeginGroup(ResizeGUI(new Rect(-15,y2,1275,20),"cc"));
				GUI.DrawTexture(ResizeGUI(new Rect(-1265+(www_standard_multi.progress)*1265,0,1265,20),"tl"),full_box);
				GUI.EndGroup();
				// Dataset downloads show downloading_text; every other cancel_id shows
				// loading_text_2.
				if(cancel_id=="data_set_download_id"){
					GUI.DrawTexture(ResizeGUI(new Rect(0,y1,330,44),"cc"),downloading_text);
				}
				else{
					GUI.DrawTexture(ResizeGUI(new Rect(0,y1,587,52),"cc"),loading_text_2);
				}
				GUI.DrawTexture(ResizeGUI(new Rect(xx7+50,yy0,200,100),"cc"),yellow);
				GUI.DrawTexture(ResizeGUI(new Rect(xx4-100,yy1,200,100),"cc"),blue);
				GUI.DrawTexture(ResizeGUI(new Rect(xx1,yy0,160,110),"cc"),percent_texture);
				GUI.DrawTexture(ResizeGUI(new Rect(xx2,yy1,160,110),"cc"),numbers_texture[download_item_number]);
				GUI.DrawTexture(ResizeGUI(new Rect(xx3,yy1,160,110),"cc"),slash_texture);
				for(int k=0;k<100;k++)
				{
					if(current_number <=k)
					{
						GUI.DrawTexture(ResizeGUI(new Rect(xx4,yy1,160,110),"cc"),numbers_texture[k]);
						break;
					}
				}
				for(int k=0;k<100+1;k++)
				{
					if((www_standard_multi.progress) <( (k+1) /100f))
					{
						GUI.DrawTexture(ResizeGUI(new Rect(xx7,yy0,160,110),"cc"),numbers_texture[k]);
						break;
					}
				}
				// Cancel handling depends on cancel_id: "trackable_touched_in_first_id" does the
				// full RAM teardown like the main1 state, while the dataset and "other" branches
				// only reset touch flags and lower this camera.
				if(cancel_id=="trackable_touched_in_first_id"){ 
					GUI.DrawTexture(ResizeGUI(new Rect(0,xx10,555,97),"cb"),cancel);
					if(GUI.Button(ResizeGUI(new Rect(0,xx10,900,300),"cb"),"",style1)){
						www_standard_multi.Dispose();
						www_standard_multi=null;
						//-----------Clear Container in RAM--->
						ps1.jsonInRamDic.Clear();
						ps1.main1ContainerInRamDic.Clear();
						ps1.current_name_tracker=null;
						main1[] a=FindObjectsOfType<main1>();
						Destroy(GameObject.Find("parent_cube"));
						foreach(main1 item in a){
							Destroy(item.gameObject);
						}
						//<-----------
						//desable main camera
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth=-10;
						//change persistent main camera variable to false so it wont draw in wrong time  
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above=false;
						//this progress bar off
						state=null;
						//audio gui
						if(prev_audio_gui_is_enable){
							FindObjectOfType<Interface_1>().audio_gui_is_enable=true;
						}
						else{
							FindObjectOfType<Interface_1>().audio_gui_is_enable=false;
						}
					}
				}
				else if(cancel_id=="data_set_download_id"){ 
					GUI.DrawTexture(ResizeGUI(new Rect(0,xx10,555,97),"cb"),cancel);
					if(GUI.Button(ResizeGUI(new Rect(0,xx10,900,300),"cb"),"",style1)){
						www_standard_multi.Dispose();
						www_standard_multi=null;
						// Resets the touch and archive-loading flags on Interface_1 and
						// ArchiveController when they exist; this branch does not write
						// prev_audio_gui_is_enable back.
						if(FindObjectOfType<Interface_1>()){
							FindObjectOfType<Interface_1>().touched=false;
						}
						if(FindObjectOfType<ArchiveController>()){
							FindObjectOfType<ArchiveController>()._touched=false;
							FindObjectOfType<ArchiveController>().archive_loading=false;
						}				
						//change persistent main camera variable to false so it wont draw in wrong time  
						ps1.Main_Camera_Above=false;
						//desable camera progress bar
						GetComponent<Camera>().depth=-10;
						//this progress bar off
						state=null;	
					}
				}
				else if(cancel_id=="other" || cancel_id=="Other"){ 
					GUI.DrawTexture(ResizeGUI(new Rect(0,xx10,555,97),"cb"),cancel);
					if(GUI.Button(ResizeGUI(new Rect(0,xx10,900,300),"cb"),"",style1)){
						www_standard_multi.Dispose();
						www_standard_multi=null;		
						if(FindObjectOfType<Interface_1>()){
							FindObjectOfType<Interface_1>().touched=false;
						}
						if(FindObjectOfType<ArchiveController>()){
							FindObjectOfType<ArchiveController>()._touched=false;
							FindObjectOfType<ArchiveController>().archive_loading=false;
						}				
						//change persistent main camera variable to false so it wont draw in wrong time  
						ps1.Main_Camera_Above=false;
						//desable camera progress bar
						GetComponent<Camera>().depth=-10;
						//this progress bar off
						state=null;	
					}
				}
				break;
			// Single-request download: shows the bar and the percentage only, with no item counts.
			case "has_normal_download":
				GUI.DrawTexture(ResizeGUI(new Rect(0,y2,1305,50),"cc"),empty_box1);
				GUI.BeginGroup(ResizeGUI(new Rect(-15,y2,1275,20),"cc"));
				GUI.DrawTexture(ResizeGUI(new Rect(-1265+(WWW_normal_download.progress)*1265,0,1265,20),"tl"),full_box);
				GUI.EndGroup();
				GUI.DrawTexture(ResizeGUI(new Rect(xx7+50,yy0,200,100),"cc"),yellow);
				GUI.DrawTexture(ResizeGUI(new Rect(xx4-100,yy1,200,100),"cc"),blue);
				// The text choice is the reverse of the multi-download state: here dataset
				// downloads show loading_text_2.
				if(cancel_id=="data_set_download_id"){
					GUI.DrawTexture(ResizeGUI(new Rect(0,y1,587,52),"cc"),loading_text_2);
				}
				else{
					GUI.DrawTexture(ResizeGUI(new Rect(0,y1,330,44),"cc"),downloading_text);
				}
				GUI.DrawTexture(ResizeGUI(new Rect(xx1,yy0,160,110),"cc"),percent_texture);
				for(int k=0;k<100+1;k++)
				{
					if((WWW_normal_download.progress) <( (k+1) /100f))
					{
						GUI.DrawTexture(ResizeGUI(new Rect(xx7,yy0,160,110),"cc"),numbers_texture[k]);
						break;
					}
				}
				if(cancel_id=="trackable_touched_in_first_id"){ 
					GUI.DrawTexture(ResizeGUI(new Rect(0,xx10,555,97),"cb"),cancel);
					if(GUI.Button(ResizeGUI(new Rect(0,xx10,900,300),"cb"),"",style1)){
						WWW_normal_download.Dispose();
						WWW_normal_download=null;
						//-----------Clear Container in RAM--->
						ps1.jsonInRamDic.Clear();
						ps1.main1ContainerInRamDic.Clear();
						ps1.current_name_tracker=null;
						main1[] a=FindObjectsOfType<main1>();
						Destroy(GameObject.Find("parent_cube"));
						foreach(main1 item in a){
							Destroy(item.gameObject);
						}
						//<-----------
						//desable main camera
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth=-10;
						//change persistent main camera variable to false so it wont draw in wrong time  
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above=false;
						//this progress bar off
						state=null;
						//audio gui
						if(prev_audio_gui_is_enable){
							FindObjectOfType<Interface_1>().audio_gui_is_enable=true;
						}
						else{
							FindObjectOfType<Interface_1>().audio_gui_is_enable=false;
						}
					}
				}
				else if(cancel_id=="data_set_download_id"){ 
					GUI.DrawTexture(ResizeGUI(new Rect(0,xx10,555,97),"cb"),cancel);
					if(GUI.Button(ResizeGUI(new Rect(0,xx10,900,300),"cb"),"",style1)){
						WWW_normal_download.Dispose();
						WWW_normal_download=null;
						if(FindObjectOfType<Interface_1>()){
							FindObjectOfType<Interface_1>().touched=false;
						}
						if(FindObjectOfType<ArchiveController>()){
							FindObjectOfType<ArchiveController>()._touched=false;
							FindObjectOfType<ArchiveController>().archive_loading=false;
						}				
						//change persistent main camera variable to false so it wont draw in wrong time  
						ps1.Main_Camera_Above=false;
						//desable camera progress bar
						GetComponent<Camera>().depth=-10;
						//this progress bar off
						state=null;	
					}
				}
				else if(cancel_id=="other" || cancel_id=="Other"){ 
					GUI.DrawTexture(ResizeGUI(new Rect(0,xx10,555,97),"cb"),cancel);
					if(GUI.Button(ResizeGUI(new Rect(0,xx10,900,300),"cb"),"",style1)){
						WWW_normal_download.Dispose();
						WWW_normal_download=null;
						// The flag resets and ps1 access here run only when both Interface_1 and
						// ps1 exist; the camera and state are reset either way.
						if(FindObjectOfType<Interface_1>() && ps1){
							if(FindObjectOfType<Interface_1>()){
								FindObjectOfType<Interface_1>().touched=false;
							}
							if(FindObjectOfType<ArchiveController>()){
								FindObjectOfType<ArchiveController>()._touched=false;
								FindObjectOfType<ArchiveController>().archive_loading=false;
							}				
							//change persistent main camera variable to false so it wont draw in wrong time  
							ps1.Main_Camera_Above=false;
						}
						//desable camera progress bar
						GetComponent<Camera>().depth=-10;
						//this progress bar off
						state=null;	
					}
				}
				break;
			// Percentage only, with no bar and no button; it moves only when ShowLoadProgressBar
			// is called again with new counts.
			case "has_load":
				GUI.DrawTexture(ResizeGUI(new Rect(0,y1,587,52),"cc"),loading_text);
				GUI.DrawTexture(ResizeGUI(new Rect(xx1,yy0,160,110),"cc"),percent_texture);
				// With percent at 0.375 the loop stops at k 37; a NaN percent never passes the
				// comparison, so no digit is drawn.
				for(int k=0;k<100+1;k++)
				{
					if(percent<( (k+1) /100f))
					{
						GUI.DrawTexture(ResizeGUI(new Rect(xx7,yy0,160,110),"cc"),numbers_texture[k]);
						break;
					}
				}
				break;
			// Bar driven by x_new from the tweens, with no digits and no button; the state stays
			// set after the tween ends.
			case "has_virtual_load":
				GUI.DrawTexture(ResizeGUI(new Rect(0,y2,1305,50),"cc"),empty_box1);
				GUI.BeginGroup(ResizeGUI(new Rect(-15,y2,1275,20),"cc"));
				GUI.DrawTexture(ResizeGUI(new Rect(-1265+x_new*1265,0,1265,20),"tl"),full_box);
				GUI.EndGroup();
				GUI.DrawTexture(ResizeGUI(new Rect(xx7+50,yy0,200,100),"cc"),yellow);
				GUI.DrawTexture(ResizeGUI(new Rect(xx4-100,yy1,200,100),"cc"),blue);
				break;
			case "has_error_1_no_internet":
				GUI.DrawTexture(ResizeGUI(new Rect(0,y_error,1071,257),"cc"),error_1_no_internet_text);
				// Error OK buttons close the overlay differently by source: main1 and trackable
				// ids lower _cam[3] and write the audio flag back, while dataset and archive ids
				// reset flags and lower this camera.
				if(cancel_id=="main1_id"){
					if(GUI.Button(ResizeGUI(new Rect(x_OK,y_OK,1400,450),"cc"),"",style1))
					{
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth=-10;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above=false;
						state=null;
						if(prev_audio_gui_is_enable){
							FindObjectOfType<Interface_1>().audio_gui_is_enable=true;
						}
						else{
							FindObjectOfType<Interface_1>().audio_gui_is_enable=false;
						}
					}
				}
				else if(cancel_id=="trackable_touched_in_first_id"){
					if(GUI.Button(ResizeGUI(new Rect(x_OK,y_OK,1400,450),"cc"),"",style1))
					{
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth=-10;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above=false;
						state=null;
						//audio gui
						if(prev_audio_gui_is_enable){
							FindObjectOfType<Interface_1>().audio_gui_is_enable=true;
						}
						else{
							FindObjectOfType<Interface_1>().audio_gui_is_enable=false;
						}
					}
				}
				else if(cancel_id=="data_set_download_id"){
					if(GUI.Button(ResizeGUI(new Rect(x_OK,y_OK,1400,450),"cc"),"",style1))
					{
						//State Change
						if(FindObjectOfType<Interface_1>()){
							FindObjectOfType<Interface_1>().touched=false;
						}
						if(FindObjectOfType<ArchiveController>()){
							FindObjectOfType<ArchiveController>()._touched=false;
							FindObjectOfType<ArchiveController>().archive_loading=false;
						}
						ps1.Main_Camera_Above=false;
						GetComponent<Camera>().depth=-10;
						state=null;
					}
				}
				else if(cancel_id=="archive_image_download"){
					// This button uses the skin's default button style, not style1, and also
					// switches ps1._gui_state back to "interface_1".
					if(GUI.Button(ResizeGUI(new Rect(x_OK,y_OK,1400,450),"cc"),""))
					{
						//State Change
						ps1._gui_state="interface_1";
						if(FindObjectOfType<Interface_1>()){
							FindObjectOfType<Interface_1>().touched=false;
						}
						if(FindObjectOfType<ArchiveController>()){
							FindObjectOfType<ArchiveController>()._touched=false;
							FindObjectOfType<ArchiveController>().archive_loading=false;
						}
						ps1.Main_Camera_Above=false;
						GetComponent<Camera>().depth=-10;
						state=null;
					}
				}
				break;
			case "has_error_2_during_download":
				GUI.DrawTexture(ResizeGUI(new Rect(0,y_error,1071,257),"cc"),error_2_during_download_text);
				if(cancel_id=="main1_id"){
					if(GUI.Button(ResizeGUI(new Rect(x_OK,y_OK,1400,450),"cc"),"",style1))
					{
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth=-10;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above=false;
						state=null;
						// Same as the main1 branch of the no-internet error, except the audio flag
						// is written as true only when an Interface_1 is found.
						if(prev_audio_gui_is_enable && FindObjectOfType<Interface_1>()){
							FindObjectOfType<Interface_1>().audio_gui_is_enable=true;
						}
						else{
							FindObjectOfType<Interface_1>().audio_gui_is_enable=false;
						}
					}
				}
				else if(cancel_id=="trackable_touched_in_first_id"){
					if(GUI.Button(ResizeGUI(new Rect(x_OK,y_OK,1400,450),"cc"),"",style1))
					{
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth=-10;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above=false;
						state=null;
						//audio gui
						if(prev_audio_gui_is_enable){
							FindObjectOfType<Interface_1>().audio_gui_is_enable=true;
						}
						else{
							FindObjectOfType<Interface_1>().audio_gui_is_enable=false;
						}
					}
				}
				else if(cancel_id=="data_set_download_id"){
					if(GUI.Button(ResizeGUI(new Rect(x_OK,y_OK,1400,450),"cc"),"",style1))
					{
						//State Change
						if(FindObjectOfType<Interface_1>()){
							FindObjectOfType<Interface_1>().touched=false;
						}
						if(FindObjectOfType<ArchiveController>()){
							FindObjectOfType<ArchiveController>()._touched=false;
							FindObjectOfType<ArchiveController>().archive_loading=false;
						}
						ps1.Main_Camera_Above=false;
						GetComponent<Camera>().depth=-10;
						state=null;
					}
				}
				else if(cancel_id=="archive_image_download"){
					if(GUI.Button(ResizeGUI(new Rect(x_OK,y_OK,1400,450),"cc"),"")){
						//State Change
						ps1._gui_state="interface_1";
						if(FindObjectOfType<Interface_1>()){
							FindObjectOfType<Interface_1>().touched=false;
						}
						if(FindObjectOfType<ArchiveController>()){
							FindObjectOfType<ArchiveController>()._touched=false;
							FindObjectOfType<ArchiveController>().archive_loading=false;
						}
						ps1.Main_Camera_Above=false;
						GetComponent<Camera>().depth=-10;
						state=null;
					}
				}
				break;
			case "has_error_3_during_load":
				GUI.DrawTexture(ResizeGUI(new Rect(0,y_error,1071,257),"cc"),error_3_during_load_text);
				if(cancel_id=="main1_id"){
					if(GUI.Button(ResizeGUI(new Rect(x_OK,y_OK,1400,450),"cc"),"",style1))
					{
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth=-10;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above=false;
						state=null;
						if(prev_audio_gui_is_enable){
							FindObjectOfType<Interface_1>().audio_gui_is_enable=true;
						}
						else{
							FindObjectOfType<Interface_1>().audio_gui_is_enable=false;
						}
					}
				}
				else if(cancel_id=="trackable_touched_in_first_id"){
					if(GUI.Button(ResizeGUI(new Rect(x_OK,y_OK,1400,450),"cc"),"",style1))
					{
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth=-10;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above=false;
						state=null;
						//audio gui
						if(prev_audio_gui_is_enable){
							FindObjectOfType<Interface_1>().audio_gui_is_enable=true;
						}
						else{
							FindObjectOfType<Interface_1>().audio_gui_is_enable=false;
						}
					}
				}
				else if(cancel_id=="data_set_download_id"){
					if(GUI.Button(ResizeGUI(new Rect(x_OK,y_OK,1400,450),"cc"),"",style1))
					{
						//State Change
						if(FindObjectOfType<Interface_1>()){
							FindObjectOfType<Interface_1>().touched=false;
						}
						if(FindObjectOfType<ArchiveController>()){
							FindObjectOfType<ArchiveController>()._touched=false;
							FindObjectOfType<ArchiveController>().archive_loading=false;
						}
						ps1.Main_Camera_Above=false;
						GetComponent<Camera>().depth=-10;
						state=null;
					}
				}
				else if(cancel_id=="pano"){
					if(GUI.Button(ResizeGUI(new Rect(x_OK,y_OK,1400,450),"cc"),"",style1))
					{
						Application.LoadLevelAsync("main_test_1");
						GetComponent<Camera>().depth=-10;
						state=null;
					}
				}
				else if(cancel_id=="archive_image_download"){
					if(GUI.Button(ResizeGUI(new Rect(x_OK,y_OK,1400,450),"cc"),""))
					{
						//State Change
						ps1._gui_state="interface_1";
						if(FindObjectOfType<Interface_1>()){
							FindObjectOfType<Interface_1>().touched=false;
						}
						if(FindObjectOfType<ArchiveController>()){
							FindObjectOfType<ArchiveController>()._touched=false;
							FindObjectOfType<ArchiveController>().archive_loading=false;
						}
						ps1.Main_Camera_Above=false;
						GetComponent<Camera>().depth=-10;
						state=null;
					}
				}
				break;
			case "has_error_4_server_not_available":
				// Uses fixed coordinates instead of y_error, and a 155x55 button at (520, -390)
				// for every id except archive_image_download, which keeps x_OK and y_OK.
				GUI.DrawTexture(ResizeGUI(new Rect(0,-260,1071,257),"cc"),error_4_server_not_available);
				if(cancel_id=="main1_id"){
					if(GUI.Button(ResizeGUI(new Rect(520,-390,155,55),"cc"),"",style1))
					{
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth=-10;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above=false;
						state=null;
						if(prev_audio_gui_is_enable){
							FindObjectOfType<Interface_1>().audio_gui_is_enable=true;
						}
						else{
							FindObjectOfType<Interface_1>().audio_gui_is_enable=false;
						}
					}
				}
				else if(cancel_id=="trackable_touched_in_first_id"){
					if(GUI.Button(ResizeGUI(new Rect(520,-390,155,55),"cc"),"",style1))
					{
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth=-10;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above=false;
						state=null;
						//audio gui
						if(prev_audio_gui_is_enable){
							FindObjectOfType<Interface_1>().audio_gui_is_enable=true;
						}
						else{
							FindObjectOfType<Interface_1>().audio_gui_is_enable=false;
						}
					}
				}
				else if(cancel_id=="data_set_download_id"){
					if(GUI.Button(ResizeGUI(new Rect(520,-390,155,55),"cc"),"",style1))
					{
						//State Change
						if(FindObjectOfType<Interface_1>()){
							FindObjectOfType<Interface_1>().touched=false;
						}
						if(FindObjectOfType<ArchiveController>()){
							FindObjectOfType<ArchiveController>()._touched=false;
							FindObjectOfType<ArchiveController>().archive_loading=false;
						}
						ps1.Main_Camera_Above=false;
						GetComponent<Camera>().depth=-10;
						state=null;
					}
				}
				else if(cancel_id=="archive_image_download"){
					if(GUI.Button(ResizeGUI(new Rect(x_OK,y_OK,1400,450),"cc"),""))
					{
						//State Change
						ps1._gui_state="interface_1";
						if(FindObjectOfType<Interface_1>()){
							FindObjectOfType<Interface_1>().touched=false;
						}
						if(FindObjectOfType<ArchiveController>()){
							FindObjectOfType<ArchiveController>()._touched=false;
							FindObjectOfType<ArchiveController>().archive_loading=false;
						}
						ps1.Main_Camera_Above=false;
						GetComponent<Camera>().depth=-10;
						state=null;
					}
				}
				break;
			// Also reached when state is null, so text appears whenever the camera is raised with
			// no active state.
			default:
				GUI.DrawTexture(ResizeGUI(new Rect(0,y1,587,52),"cc"),loading_text);
				break;
			}
		}
	}

	/// <summary>
	/// The error setters change only cancel_id and state; they do not save or clear the audio flag
	/// or move any camera.
	/// </summary>
	public void ShowErrore1(string _cancel_id)
	{
		cancel_id=_cancel_id;
		state="has_error_1_no_internet";
	}
	public void ShowErrore2(string _cancel_id)
	{
		cancel_id=_cancel_id;
		state="has_error_2_during_download";
	}
	public void ShowErrore3(string _cancel_id)
	{
		cancel_id=_cancel_id;
		state="has_error_3_during_load";
	}
	public void ShowErrore4(string _cancel_id)
	{
		cancel_id=_cancel_id;
		state="has_error_4_server_not_available";
	}
	/// <summary>
	/// Does not set cancel_id, because the main1 download state always offers the full teardown
	/// cancel. It requires an Interface_1 in the scene, since it reads that object's audio flag
	/// without a check.
	/// </summary>
	public void ShowDownloadProgressBar(main1 _m1,int i,int j,int k,int download_num=0,int current_num=0)
	{
		index[0]=i;index[1]=j;index[2]=k;
		download_item_number=download_num;
		current_number=current_num;
		m1=_m1;
		state="has_download_from_main1";
		prev_audio_gui_is_enable=FindObjectOfType<Interface_1>().audio_gui_is_enable;
		FindObjectOfType<Interface_1>().audio_gui_is_enable=false;
	}
	/// <summary>
	/// Saves and clears the audio flag only when an Interface_1 exists; otherwise
	/// prev_audio_gui_is_enable keeps its earlier value.
	/// </summary>
	public void ShowStandardMultiDownloadProgressBar(WWW _www,int download_num,int current_num,string _cancel_id)
	{
		download_item_number=download_num;
		current_number=current_num;
		www_standard_multi=_www;
		cancel_id=_cancel_id;
		state="has_standard_multi_download";
		if(FindObjectOfType<Interface_1>()){
			prev_audio_gui_is_enable=FindObjectOfType<Interface_1>().audio_gui_is_enable;
			FindObjectOfType<Interface_1>().audio_gui_is_enable=false;
		}
	}
	/// <summary>
	/// Requires an Interface_1 in the scene, since its audio flag is read and cleared without a
	/// check.
	/// </summary>
	public void ShowNormalDownloadProgressBar(WWW www,string _cancel_id)
	{
		WWW_normal_download=www;
		cancel_id=_cancel_id;
		state="has_normal_download";
		prev_audio_gui_is_enable=FindObjectOfType<Interface_1>().audio_gui_is_enable;
		FindObjectOfType<Interface_1>().audio_gui_is_enable=false;
	}
	/// <summary>
	/// Meant to be called repeatedly with new counts. For example, 3 of 8 gives 0.375 and shows 37.
	/// With load_num 0, a positive count divides to Infinity and is capped at 1, while 0 of 0 gives
	/// NaN and shows no digit.
	/// </summary>
	public void ShowLoadProgressBar(int load_num,int current_num)
	{
		load_item_number=load_num;
		current_number=current_num;
		percent=(float)current_number/load_item_number;
		if(percent>=1)
		{
			percent=1;
		}
		state="has_load";
		if(FindObjectOfType<Interface_1>()){
			prev_audio_gui_is_enable=FindObjectOfType<Interface_1>().audio_gui_is_enable;
			FindObjectOfType<Interface_1>().audio_gui_is_enable=false;
		}
	}
	/// <summary>
	/// Runs two tweens on itween_container: 0 to 0.5 over time/2, then after a delay of 3*time/4,
	/// 0.5 to 1 over time/4. With time 4 the bar fills to half by 2 s, holds until 3 s and is full
	/// at 4 s.
	/// </summary>
	public void ShowVirtualLoadProgressBar(float time)
	{
		iTween.ValueTo(itween_container,iTween.Hash("from",0,"to",0.5f,"time",(time)/2,"onupdatetarget",gameObject,"onupdate","tweenOnUpdateCallBack","easetype",iTween.EaseType.easeOutQuad));
		iTween.ValueTo(itween_container,iTween.Hash("delay",(time)/2+(time)/4,"from",0.5f,"to",1,"time",(time)/4,"onupdatetarget",gameObject,"onupdate","tweenOnUpdateCallBack","easetype",iTween.EaseType.easeOutQuad));

		state="has_virtual_load";
		prev_audio_gui_is_enable=FindObjectOfType<Interface_1>().audio_gui_is_enable;
		FindObjectOfType<Interface_1>().audio_gui_is_enable=false;
	}
	/// <summary>
	/// iTween calls this through the "onupdate" name string, so renaming it stops the bar from
	/// moving.
	/// </summary>
	private void tweenOnUpdateCallBack(float newValue){
        x_new=newValue;
    }
	//__________________________________
	public static Rect ResizeGUI(Rect _rect,string _type)
	{
		float _width,_height,_Tx,_Ty;
		Rect _new_rect=new Rect(0,0,0,0);
		if(Screen.width<=Screen.height)
		{
			_width=Screen.width*_rect.width/(2560);
			_height=Screen.width*_rect.height/(2560);
			_Tx=Screen.width*_rect.x/(2560);
			_Ty=Screen.width*_rect.y/(2560);
		}
		else
		{
			_width=Screen.height*_rect.width/(1600);
			_height=Screen.height*_rect.height/(1600);
			_Tx=Screen.height*_rect.x/(1600);
			_Ty=Screen.height*_rect.y/(1600);
		}
		// Each anchor accepts both letter orders except "cc" and "free"; any other string leaves
		// the zero rectangle, so that element is not drawn.
		if(_type=="lt" || _type=="tl")
		{
			_new_rect=new Rect(0+_Tx,0+_Ty,_width,_height);
		}
		else if(_type=="lb" || _type=="bl")
		{
			_new_rect=new Rect(0+_Tx,Screen.height-_Ty-_height,_width,_height);
		}
		else if(_type=="rt" || _type=="tr")
		{
			_new_rect=new Rect(Screen.width-_Tx-_width,0+_Ty,_width,_height);
		}	
		else if(_type=="rb" || _type=="br")
		{
			_new_rect=new Rect(Screen.width-_Tx-_width,Screen.height-_Ty-_height,_width,_height);
		}
		else if(_type=="cb" || _type=="bc")
		{
			// Centred anchors subtract half the scaled offset: in "cb", an x of 100 moves the
			// rectangle left by 50 scaled units, and a larger y raises it from the bottom edge.
			_new_rect=new Rect(Screen.width/2-_Tx/2-_width/2,Screen.height-_Ty-_height,_width,_height);
		}
		else if(_type=="cc")
		{
			// In "cc", positive x moves the rectangle left and positive y moves it up, each by
			// half the scaled offset, so y 300 at scale 0.675 lifts it about 101 pixels above
			// centre.
			_new_rect=new Rect(Screen.width/2-_Tx/2-_width/2,Screen.height/2-_Ty/2-_height/2,_width,_height);
		}
		else if(_type=="ct" || _type=="tc")
		{
			_new_rect=new Rect(Screen.width/2-_Tx/2-_width/2,0+_Ty,_width,_height);
		}
		else if(_type=="lc" || _type=="cl")
		{
			_new_rect=new Rect(0+_Tx,Screen.height/2-_Ty/2-_height/2,_width,_height);
		}
		else if(_type=="rc" || _type=="cr")
		{
			_new_rect=new Rect(Screen.width-_Tx-_width,Screen.height/2-_Ty/2-_height/2,_width,_height);
		}
		else if(_type=="free")
		{
			_new_rect=new Rect(_Tx,_Ty,_width,_height);
		}
		return _new_rect;
	}
	//__________________________________
}
