using UnityEngine;



public class CameraContainer: MonoBehaviour {

	//The camera container array containes the cameras that are able to produce AR content.
	public Camera[] _cam =new Camera[4];


	/// <summary>
	/// Cleared once both cameras are stored, so the per-frame name lookups stop.
	/// </summary>
	bool flag = true;		

	void Start () {


	}

	void Update () {
//finding needed cameras so that the camera(background and textureBuffer) be set in _cam[] array
		if(flag && GameObject.Find("TextureBufferCamera")!=null && GameObject.Find("BackgroundCamera(Clone)")!=null){
			// Only slots 0 and 1 are filled here; slots 2 and 3 are never set.
			_cam[0] = GameObject.Find("BackgroundCamera(Clone)").GetComponent<Camera>();
			_cam[1] = GameObject.Find("TextureBufferCamera").GetComponent<Camera>() ;
			flag = false;
		}
	}
}
