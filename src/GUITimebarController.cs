/*
 * Draws an audio time bar along the bottom of the screen with Unity's immediate-mode GUI, and
 * drives the assigned AudioSource from EasyTouch touches. Start measures the left padding and
 * loads the textures. OnGUI then redraws every frame and places the progress line and hand from
 * ad.time. A tap on the left block toggles play and pause, a tap on the right block asks
 * DownloadToSaveOnGallery to save the audio, and a release on the track seeks, then animates the
 * hand and line with iTween. The is_moving flag decides whether OnGUI or the tween callbacks own
 * hand_x and prgBar_Width.
 */
using UnityEngine;



public class GUITimebarController : MonoBehaviour {

		private Texture2D play_texture = null;
		private Texture2D pause_texture = null;
		private Texture2D bg_texture = null;
		private Texture2D hand_texture = null;
		private Texture2D line_texture = null;
		private Texture2D RDive_texture = null;
		private Texture2D progress_line_texture = null;

		/// <summary>
		/// Fixed pixel heights, not screen-scaled: the bar, the track line, and the square hand,
		/// whose width also equals hand_height.
		/// </summary>
		private int bg_height = 94;
		private int line_height = 7;
		private int hand_height = 35;

		/// <summary>
		/// Width of the right block: bg_height times the same factor held in RLDivWHRate, truncated
		/// to int, about 148 pixels.
		/// </summary>
		private int rDive_Width;
		private int hand_x;
		private float prgBar_Width;
		
		/// <summary>
		/// Width-per-height factor for the left and right blocks; each block is bg_height tall and
		/// bg_height * RLDivWHRate wide.
		/// </summary>
		private float RLDivWHRate;
		
		/// <summary>
		/// Screen-scaled left offset of the whole bar, computed once in Start, so a later change of
		/// screen size does not move it.
		/// </summary>
		private float l_pad;
		
		public AudioSource ad;
		
		/// <summary>
		/// Selects the pause texture when true; only taps on the left block change it here.
		/// </summary>
		public bool play_flag = false;
		
		public int num;
		
		/// <summary>
		/// While true, OnGUI stops deriving hand_x and prgBar_Width from ad.time and further track
		/// releases are ignored; cleared by MovingFinished.
		/// </summary>
		private bool is_moving = false;
		
		void Start() {
		
				// Only the width of the scaled rect is kept. On a 1280x720 landscape screen the
				// scale is 720/1600 = 0.45, so l_pad = 500 * 0.45 = 225.
				l_pad = ResizeGUI(new Rect(20, 0, 500, 152), "bl").width;
				
				rDive_Width = (int)(bg_height * 1.5744681f);
				
				RLDivWHRate = 1.5744681f;
		
				play_texture = Resources.Load( "Images/play" ) as Texture2D;
				pause_texture = Resources.Load( "Images/pause" ) as Texture2D;
				bg_texture = Resources.Load( "Images/bg_sound" ) as Texture2D;
				hand_texture = Resources.Load( "Images/hand_sound" ) as Texture2D;
				line_texture = Resources.Load( "Images/line_sound" ) as Texture2D;
				RDive_texture = Resources.Load( "Images/RDiv" ) as Texture2D;
				progress_line_texture = Resources.Load( "Images/progress_line_sound" ) as Texture2D;
				
		}
		
		void OnGUI() {
				// Later DrawTexture calls paint over earlier ones, so the background goes first
				// and the play/pause button last.
				GUI.DrawTexture(new Rect(l_pad, Screen.height - bg_height, Screen.width - l_pad, bg_height), bg_texture);

				// The track line starts after the left block and is centred in the bar (47 and 3
				// by integer division); for the 1280-wide example it is 1280 - 296 - 225 = 759
				// wide, one hand width more than the hand's travel.
				GUI.DrawTexture(new Rect(l_pad + bg_height * RLDivWHRate, Screen.height - bg_height / 2 - line_height / 2, Screen.width - 2 * rDive_Width - l_pad, line_height), line_texture);
				
				if (ad != null) {
				
						if (!is_moving) {
						
						// Progress fraction is ad.time over clip length; the span is 1280 - 296 -
						// 35 - 225 = 724 in the example, so halfway through the line is 362 wide
						// and ends at the hand's left edge.
						prgBar_Width = (Screen.width - 2 * rDive_Width - hand_height - l_pad) * (ad.time / ad.clip.length);

						// Hand's left edge is the fraction times the same 724-pixel span plus the
						// track start of about 148 + 225 = 373, so 0.5 gives about 735, matching
						// the seek formula in On_TouchUp.
						hand_x = (int)((ad.time / ad.clip.length) * (Screen.width - bg_height * RLDivWHRate - rDive_Width - hand_height - l_pad) + bg_height * RLDivWHRate + l_pad);
						
						}
	
						GUI.DrawTexture(new Rect(l_pad + bg_height * RLDivWHRate, Screen.height - bg_height / 2 - line_height / 2, prgBar_Width, line_height), progress_line_texture);
						
						GUI.DrawTexture(new Rect(hand_x, Screen.height - bg_height / 2 - hand_height / 2, hand_height, hand_height), hand_texture);
				
				}
				
				 
						
				// The right block is neither drawn nor tappable on iPhone builds; On_TouchStart
				// uses the same check.
				if (Application.platform != RuntimePlatform.IPhonePlayer) {
						GUI.DrawTexture(new Rect(Screen.width - rDive_Width, Screen.height - bg_height, bg_height * RLDivWHRate, bg_height), RDive_texture);
				}

				// Chooses the icon from play_flag, not from ad.isPlaying.
				if (!play_flag) {
				
						GUI.DrawTexture(new Rect(l_pad, Screen.height - bg_height, bg_height * RLDivWHRate, bg_height), play_texture);
				
				} 
				else {
				
						GUI.DrawTexture(new Rect(l_pad, Screen.height - bg_height, bg_height * RLDivWHRate, bg_height), pause_texture);

				}			
		}
				


		void OnEnable() {
                EasyTouch.On_TouchStart += On_TouchStart;
                EasyTouch.On_TouchDown += On_TouchDown;
                EasyTouch.On_TouchUp += On_TouchUp;
        }

        void OnDisable()
        {
                UnsubscribeEvent();
        }
        
        void OnDestroy()
        {
                UnsubscribeEvent();
        }
        
        void UnsubscribeEvent() {
                EasyTouch.On_TouchStart -= On_TouchStart;
                EasyTouch.On_TouchDown -= On_TouchDown;
                EasyTouch.On_TouchUp -= On_TouchUp;
        }

        public void On_TouchStart(Gesture gesture){
        		// Hit test for the left block; y is compared with bg_height as a distance up from
        		// the screen bottom, where the bar is drawn.
        		if (gesture.touchCount == 1 && gesture.position.x > l_pad && gesture.position.x < (bg_height * RLDivWHRate + l_pad) && gesture.position.y < bg_height) {
        				
        				// Pauses only when the flag and the source both say playing; if the clip
        				// ended by itself with play_flag still true, a tap restarts playback.
        				if (play_flag && ad.isPlaying) {
        				
        					play_flag = false;
	        				ad.Pause();
	        				
        				} else {
        				
        					play_flag = true;
        					ad.Play();
        				}
        				
        				
        		} else if (gesture.touchCount == 1 && gesture.position.x > (Screen.width - rDive_Width) && gesture.position.y < (bg_height) && Application.platform != RuntimePlatform.IPhonePlayer) {
                		// Right-block tap; code 3 and num go to the first DownloadToSaveOnGallery
                		// found in the scene.
                		FindObjectOfType<DownloadToSaveOnGallery>().DownloadAndSaveAudioOnGallery(3, num);
            	}
                
        }

        public void On_TouchDown(Gesture gesture){
                
        }

        public void On_TouchUp(Gesture gesture){
        
        		if (!is_moving) {
        		
        			// Accepts a release only on the track, from the end of the left block to one
        			// hand width before the right block.
        			if (gesture.touchCount == 1 && gesture.position.y < bg_height && gesture.position.x > (bg_height * RLDivWHRate + l_pad) && gesture.position.x < (Screen.width - rDive_Width - hand_height)) {
        			
        					is_moving = true;
        					
        					// Fraction along the track: with start 373 and span 1280 - 148 - 35 -
        					// 225 - 148 = 724, a release at x = 735 gives n = 362 / 724 = 0.5.
        					float n = (gesture.position.x - (bg_height * RLDivWHRate + l_pad)) / (Screen.width - rDive_Width - hand_height - l_pad - bg_height * RLDivWHRate);
        			
        					ad.time = ad.clip.length * n;
        		
        					// The audio has already jumped; this 0.5 s tween moves hand_x to the
        					// release x through tweenOnUpdateCallBack, and its completion calls
        					// MovingFinished so OnGUI resumes tracking ad.time.
        					iTween.ValueTo(gameObject, iTween.Hash("from", hand_x, "to", gesture.position.x, "time", 0.5, "onupdatetarget", gameObject, "onupdate", "tweenOnUpdateCallBack", "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "MovingFinished", "oncompletetarget", gameObject));
        					
        					// Same duration and easing for the progress line, targeting n times
        					// the 724-pixel span; it has no completion callback and relies on the
        					// first tween to clear is_moving.
        					iTween.ValueTo(gameObject, iTween.Hash("from", prgBar_Width, "to", n * (Screen.width - 2 * rDive_Width - hand_height - l_pad), "time", 0.5, "onupdatetarget", gameObject, "onupdate", "tweenOnUpdateCallBack2", "easetype", iTween.EaseType.easeInOutQuad));
        			}
        		
        		}
        		
                
        }
        
        /// <summary>
        /// iTween finds this method by the name given in "onupdate", so renaming it stops the hand
        /// animation.
        /// </summary>
        private void tweenOnUpdateCallBack(int newValue) {
                
                hand_x = newValue;
				
        }
        
        
        private void tweenOnUpdateCallBack2(int newValue) {
                
                prgBar_Width = newValue;
				
        }
        
        private void MovingFinished(){
        
        		is_moving = false;
        
        }
        
        /// <summary>
        /// Scales a rect by Screen.width / 2560 on portrait or square screens and by Screen.height
        /// / 1600 on landscape, then anchors it by _type: two position letters in either order,
        /// "cc" for centre, "free" for none.
        /// </summary>
        public static Rect ResizeGUI(Rect _rect, string _type){
                float FinalRectWidth = 0f;
                float FinalRectHeight = 0f;
                float FinalRectX = 0f;
                float FinalRectY = 0f;
                Rect rect = new Rect(0,0,0,0);
                
                if(Screen.width <= Screen.height)
                {
                        FinalRectWidth = (Screen.width * _rect.width) / 2560;
                        FinalRectHeight = (Screen.width * _rect.height) / 2560;
                        FinalRectX = (Screen.width * _rect.x) / 2560;
                        FinalRectY = (Screen.width * _rect.y) / 2560;
                }
                else
                {
                        FinalRectWidth = (Screen.height * _rect.width) / 1600;
                        FinalRectHeight = (Screen.height * _rect.height) / 1600;
                        FinalRectX = (Screen.height * _rect.x) / 1600;
                        FinalRectY = (Screen.height * _rect.y) / 1600;
                }
                
                // For "bl", x is the scaled offset from the left and y is Screen.height minus
                // scaled y and height; any unlisted _type returns an all-zero rect.
                if(_type == "lt" || _type == "tl")
                        return new Rect(0 + FinalRectX, 0 + FinalRectY, FinalRectWidth, FinalRectHeight);
                else if(_type == "lb" || _type == "bl")
                        return new Rect(0 + FinalRectX, Screen.height - FinalRectY - FinalRectHeight, FinalRectWidth, FinalRectHeight);
                else if(_type == "rt" || _type == "tr")
                        return new Rect(Screen.width - FinalRectX - FinalRectWidth, 0 + FinalRectY, FinalRectWidth, FinalRectHeight);
                else if(_type == "rb" || _type == "br")
                        return new Rect(Screen.width - FinalRectX - FinalRectWidth, Screen.height - FinalRectY - FinalRectHeight, FinalRectWidth, FinalRectHeight);
                else if(_type == "cb" || _type  == "bc")
                        return new Rect((Screen.width / 2) - (FinalRectX / 2) - (FinalRectWidth / 2), Screen.height - FinalRectY - FinalRectHeight, FinalRectWidth, FinalRectHeight);
                else if(_type == "cc")
                        return new Rect((Screen.width / 2) - (FinalRectX / 2) - (FinalRectWidth / 2), (Screen.height / 2) - (FinalRectY / 2) - (FinalRectHeight / 2), FinalRectWidth, FinalRectHeight);
                else if(_type == "ct" || _type == "tc")
                        return new Rect((Screen.width / 2) - (FinalRectX / 2) - (FinalRectWidth / 2), 0 + FinalRectY, FinalRectWidth, FinalRectHeight);
                else if(_type == "lc" || _type == "cl")
                        return new Rect(0 + FinalRectX, (Screen.height / 2) - (FinalRectY / 2) - (FinalRectHeight / 2), FinalRectWidth, FinalRectHeight);
                else if(_type == "rc" || _type == "cr")
                        return new Rect(Screen.width - FinalRectX - FinalRectWidth, (Screen.height / 2) - (FinalRectY / 2) - (FinalRectHeight / 2), FinalRectWidth, FinalRectHeight);
                else if(_type == "free")
                        return new Rect(FinalRectX, FinalRectY, FinalRectWidth, FinalRectHeight);
                else
                        return rect;
        }		
}
