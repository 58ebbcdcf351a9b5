using UnityEngine;

/// <summary>
/// Holds only a play flag.
/// </summary>
public class sound_assistant_var : MonoBehaviour {

		public bool play_flag = false;
		
		// Use this for initialization
		void Start () {
		
	
		}
		
		// Update is called once per frame
		void Update () {
	
		}
		
}
