/*
 * Seeks audio on a mouse click: the raycast hit's x becomes a clip fraction, with lft as the left
 * edge and w as the width, and the object named sound_box_<num>_hand is tweened to that x.
 */
using UnityEngine;

public class fwd_bcw_sound : MonoBehaviour {

		Ray ray;
		RaycastHit hit;
		float r;
		
		GameObject hand;
		
		public int num;
		public AudioSource ad;
		public float lft;
		public float w;
	
		// Use this for initialization
		void Start () {
	
		}
		
		// Update is called once per frame
		void Update () {
		
		}
		
		void OnMouseDown() {
		
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				
				if (Physics.Raycast(ray, out hit, 5000)) {
				
						r = (hit.point.x - lft) / w;
				
				
						ad.time = ad.clip.length * r;
				}
				
				hand = GameObject.Find("sound_box_" + num.ToString() + "_hand");
				
				iTween.MoveTo(hand, iTween.Hash("x", hit.point.x, "time", 0.5, "easetype", iTween.EaseType.easeInOutQuad));
				
				
		
		}
		
}
