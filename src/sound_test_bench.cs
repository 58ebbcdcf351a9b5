/*
 * Plays a short test of clip ac: Start makes a new GameObject named sound_<num>, gives it an
 * AudioSource and starts it with a delay from f[0]. A 0-to-0 iTween lasting f[1] seconds serves
 * only as a timer whose completion calls MovingFinished to stop the sound.
 */
using UnityEngine;

public class sound_test_bench : MonoBehaviour {

		public AudioSource ad;
		public AudioClip ac;
		public int num;
		
		WWW www;
		GameObject obj;
		
		private float[] f = new float[2]{0.1f, 7};
	
		// Use this for initialization
		void Start () {
		
				obj = new GameObject();
				
				obj.name = "sound_" + num.ToString();
				
				
				ad  = obj.AddComponent<AudioSource>();
				
				ad.clip = ac;
				
				ad.volume = 1.0f;
				
				ad.rolloffMode = AudioRolloffMode.Linear;
				
				ad.maxDistance = 10000;
				
				ad.Play((ulong)(ac.frequency * f[0]));
				
				
				iTween.ValueTo(obj, iTween.Hash("from", 0, "to", 0, "time", f[1], "onupdatetarget", gameObject, "onupdate", "tweenOnUpdateCallBack", "oncomplete", "MovingFinished", "oncompletetarget", gameObject));
				
			
		}
		
		private void MovingFinished(){
        		print("ttt");
        		
        		ad.Stop();
        }
        
        private void tweenOnUpdateCallBack(int newValue) {
                print("dsffsdfdsfdsfdsf");
				
        }
	
		
		
		
		// Update is called once per frame
		void Update () {
	
		}
		
		
		
		
}
