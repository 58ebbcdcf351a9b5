/*
 * Acts as a tappable save control: it subscribes to EasyTouch on enable, unsubscribes on disable
 * or destroy, and only its touch-up handler does anything.
 */
using UnityEngine;

public class RDivTouched : MonoBehaviour {

		public int num;
	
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
                // Reacts only when the touch ended on this object, passing code 4 and num to the
                // first DownloadToSaveOnGallery in the scene.
                if (gesture.pickObject == gameObject) {
                		FindObjectOfType<DownloadToSaveOnGallery>().DownloadAndSaveAudioOnGallery(4, num);
                }
        }
		
}
