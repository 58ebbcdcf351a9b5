/*
 * Toggles playback of ad when an EasyTouch touch ends on this object, and swaps the texture of
 * play_pause_gameObject between pause and play to match.
 */
using UnityEngine;

public class play_pause_button_touch : MonoBehaviour {
	
		public AudioSource ad;
		
		public Texture2D play_texture;
		public Texture2D pause_texture;
		
		public GameObject play_pause_gameObject = null;
		public GameObject hand_gameObject = null;
		
		public bool play_flag = false;
		
		
		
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
                
        }

        public void On_TouchDown(Gesture gesture){
                
        }

        public void On_TouchUp(Gesture gesture){
        		if (gesture.pickObject == gameObject) {
        				
        				// Starts playing if the flag says paused or the source has stopped, for
        				// example when the clip ended with play_flag still true; otherwise it
        				// pauses.
        				if (!play_flag || !ad.isPlaying) {
	        				ad.Play();
		        			// Renderer.material gives that object its own material instance, so
		        			// other objects sharing the material keep their texture.
		        			play_pause_gameObject.GetComponent<Renderer>().material.mainTexture = pause_texture;
		        			play_flag = true;
        				}else{
        					ad.Pause();
		        			play_pause_gameObject.GetComponent<Renderer>().material.mainTexture = play_texture;
		        			play_flag = false;
        				}
        		}
        }
}
