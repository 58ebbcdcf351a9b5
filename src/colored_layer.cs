/*
 * Builds one colored panel with rounded corners from a packed parameter set and animates it in and
 * out. The constructor copies the string, texture and float arrays into lists and rescales or
 * negates some float entries. It then creates a GameObject with a generated mesh, a collider, a
 * material and sometimes a LinkButton, and parents it under the given object. Finally it starts
 * the enter tween (tween_1) and the exit tween (tween_2) through iTween. The exit delay is shifted
 * so the exit starts after the enter ends, and a finished exit destroys the object through
 * MovingFinished.
 */
using UnityEngine;
using System.Collections.Generic;
public class Colored_Layer
{
	public GameObject MAIN_PARENT;
	public GameObject middle_parent1;
	private MeshRenderer meshRendererComponent;
	private GameObject myBackGroundTextObject;



	/// <summary>
	/// Working copies of the input arrays. Later steps index them directly, so s needs at least 9
	/// entries, texture at least 6 and f at least 40, or the constructor throws an index exception.
	/// </summary>
	List<string> s = new List<string>();
	List<Texture2D> texture = new List<Texture2D>();
	List<float> f = new List<float>();
	List<int> iii = new List<int>();
	public int num;
	public float X;
	public float Y;
	public float Z;
	public float W;
	public float H;
	/// <summary>
	/// Layer depth, stored one above the passed value so that a zero input still gives a nonzero
	/// collider depth.
	/// </summary>
	int z ;
	public Colored_Layer(int _num, float _X, float _Y, float _Z, float _W, float _H, int _z, Texture2D[] _texture, float[] _f, string[] _s, int[] _i, GameObject _parent)
	{
		num = _num;
		X = _X;
		Y = _Y;
		Z = _Z;
		W = _W;
		H = _H;
		// Example: _z = 3 gives z = 4, a collider depth of 0.08 and render queue 4008. Each step
		// in _z moves the queue by 2.
		z = _z + 1; 
		
		s.AddRange(_s);
		texture.AddRange(_texture);
		f.AddRange(_f);
		iii.AddRange(_i);

		MAIN_PARENT = _parent;


		// s[5] and s[6] hold comma-separated number lists. An entry that fails to parse becomes 0
		// through TryParse, so each array keeps one slot per item.
		string[] stringArray1= s[5].Split(',');
		string[] stringArray2= s[6].Split(',');

		float[] x = new float[stringArray1.Length];
		float[] y = new float[stringArray2.Length];

		for (int i2 = 0; i2 < stringArray1.Length; i2++) {
			float.TryParse (stringArray1 [i2], out x [i2]);
		}
		for (int i2 = 0; i2 < stringArray2.Length; i2++) {
			float.TryParse (stringArray2 [i2], out y [i2]);
		}
		// These are not parsed; the raw split strings go straight to LinkButton.SetParameter.
		string[] stringArray3= s[7].Split(',');
		string[] stringArray4= s[8].Split(',');
		Texture2D[] textures = new Texture2D[6];
		for (int i2 = 0; i2 < 6; i2++) {
			textures [i2] = texture [i2];
		}
		// Flips the sign of the three y values: the start offset used in localPosition and the y
		// targets of both move tweens.
		f[5] *= -1;
		f[7] *= -1;
		f [9] *= -1;
		// Delays and durations are divided by 1000 before they are handed to iTween as seconds.
		f [17] = f [17] / 1000;
		f [18] = f [18] / 1000;
		f [19] = f [19] / 1000;
		f [20] = f [20] / 1000;
		// Makes the exit delay count from the end of the enter tween. With f[17]=500, f[18]=1000
		// and f[19]=2000, the values become 0.5, 1.0 and 2.0+0.5+1.0 = 3.5 seconds.
		f [19] = f [19] + f [17] + f [18];

		middle_parent1 = new GameObject();

		myBackGroundTextObject = new GameObject("colored_layer_"+ num);

		myBackGroundTextObject.AddComponent<MeshFilter>() ;
		// The collider matches the panel width f[2] and height f[3], with a thin depth that grows
		// with z.
		BoxCollider BC =myBackGroundTextObject.AddComponent<BoxCollider>() ;
		BC.size = new Vector3 (f [2],f [3],z * 0.02f);
		Mesh newMesh = new Mesh(); 
		// The MeshFilter and its empty mesh must exist before CreatMesh runs, because it writes
		// vertices and triangles through GetComponent<MeshFilter>().
		myBackGroundTextObject.GetComponent<MeshFilter>().mesh = newMesh;
		myBackGroundTextObject.GetComponent<MeshFilter>().mesh.Clear ();
		CreatMesh();
		myBackGroundTextObject.AddComponent<MeshRenderer>() ;
		myBackGroundTextObject.AddComponent<Colored_Layer_Receiver>().layer = this;
		myBackGroundTextObject.GetComponent<MeshRenderer>().material = (Material)Resources.Load("Material/back_ground_text"); 
		// The render queue rises with z, so higher layers are drawn later than lower ones that use
		// this material.
		myBackGroundTextObject.GetComponent<Renderer>().material.renderQueue = 4000 + z * 2 ;
		myBackGroundTextObject.GetComponent<Renderer>().material.color = new Color (f[28],f[29],f[30],f[31]);
		// Flags are floats, so each is tested as the range 0.5 to 1.5 rather than for equality
		// with 1. When fade-in is on, the color starts fully transparent so tween_1 can fade it up
		// to alpha 1.
		if (f [15] > 0.5 && f [15]< 1.5) 
		{
			myBackGroundTextObject.GetComponent<Renderer>().material.color = new Color (f[28],f[29],f[30],0);
		}
		// The rotation is applied before parenting. Unity's parent setter keeps the world
		// rotation, so the angle carries over under the new parent.
		myBackGroundTextObject.transform.Rotate(0,0,-1 * f[10]);
		myBackGroundTextObject.transform.parent = MAIN_PARENT.transform;
		// The position is the base X and Y plus the offsets f[4] and the negated f[5]; Z is used
		// without an offset.
		myBackGroundTextObject.transform.localPosition = new Vector3 (X + f [4],Y + f [5], Z );
		// A LinkButton is skipped only when f[21] is near 0 and s[3] is empty or a single space.
		// Every other combination gets one.
		if (f [21] > -0.5f && f [21] < 0.5&& (s [3] == string.Empty || s [3] == " ")) {
		} else {
			LinkButton LB = myBackGroundTextObject.AddComponent<LinkButton> ();
			// Empty text becomes "Nand", but a single space becomes " Nand", because the suffix is
			// appended rather than assigned.
			if (s [3] == string.Empty || s [3] == " ") {
				s [3] += "Nand";
			}
			LB.SetParameter (f [21], s [3], textures, f [22],middle_parent1,new float[]{0,0,0,0},f[39],x,y,stringArray4,stringArray3);
			LB.instantNumber = num;
			LB.pctOrTxt = 9;
		}
		// Both tweens start at once and their iTween delays decide the timing, so the exit begins
		// f[19] seconds after construction.
		tween_1 ();
		tween_2 ();
	}
	/// <summary>
	/// The enter animation runs only when f[11] is near 1. It does a local move to (f[6], negated
	/// f[7]) when f[13] is set and a fade to alpha 1 when f[15] is set, both with delay f[17],
	/// duration f[18] and the ease named in s[0].
	/// </summary>
	public void tween_1()
	{
		if (f [11] > 0.5 && f [11] < 1.5) 
		{ 
			if (f [13] > 0.5 && f [13] < 1.5)
			{ 
				iTween.MoveTo(myBackGroundTextObject, iTween.Hash("islocal",true,"x",f [6],"y",f [7],"delay", f [17],"time",f [18],"easetype",(TranslateEase(s [0]))));
			}
			if (f [15] > 0.5 && f [15]< 1.5) 
			{ 
				iTween.FadeTo (myBackGroundTextObject, iTween.Hash ("alpha", 1 , "delay", f [17], "time",f [18], "easetype",(TranslateEase(s [0]))));
			}
		}
	}
	/// <summary>
	/// The exit animation runs only when f[12] is near 1. It moves to (f[8], negated f[9]) when
	/// f[14] is set and fades to alpha 0 when f[16] is set, with delay f[19], duration f[20] and
	/// ease s[1]. Either tween sends MovingFinished to the panel's GameObject, whose
	/// Colored_Layer_Receiver holds this layer.
	/// </summary>
	public void tween_2()
	{
		if (f [12] > 0.5 && f [12] < 1.5) 
		{ 
			if (f [14] > 0.5 && f [14] < 1.5) 
			{ 
				iTween.MoveTo(myBackGroundTextObject,iTween.Hash("islocal",true,
					"x"	,f[8],
					"y"	,f[9],
					"delay",f [19],
					"time"	,f[20],
					"easetype", TranslateEase ( s[1]),
					"oncomplete", "MovingFinished",
					"oncompletetarget",myBackGroundTextObject));
			}
			if (f [16] > 0.5 && f [16] < 1.5) 
			{ 
				iTween.FadeTo (myBackGroundTextObject, iTween.Hash ("alpha", 0,"delay",f[19], "time", f[20], "easetype",TranslateEase ( s[1]), "oncomplete", "MovingFinished", "oncompletetarget",myBackGroundTextObject));
			}
		}
	}
	/// <summary>
	/// Destroys the panel GameObject once an exit tween completes.
	/// </summary>
	public void MovingFinished()
	{
		Debug.Log ("MovingFinished");
		GameObject.Destroy(myBackGroundTextObject);
	}
	/// <summary>
	/// Maps an iTween ease name to its enum value. Names must match exactly, case included, and an
	/// unknown or empty name falls back to easeInOutQuad.
	/// </summary>
	private iTween.EaseType TranslateEase(string str_ease)
	{
		switch (str_ease)   
		{    
		case "easeInBack":
			return iTween.EaseType.easeInBack;  
		case "easeInBounce":
			return iTween.EaseType.easeInBounce;  
		case "easeInCirc":
			return iTween.EaseType.easeInCirc;  
		case "easeInCubic":
			return iTween.EaseType.easeInCubic;  
		case "easeInElastic":
			return iTween.EaseType.easeInElastic;  
		case "easeInExpo":
			return iTween.EaseType.easeInExpo;  
		case "easeInOutBack":
			return iTween.EaseType.easeInOutBack;  
		case "easeInOutBounce":
			return iTween.EaseType.easeInOutBounce;  
		case "easeInOutCirc":
			return iTween.EaseType.easeInOutCirc;  
		case "easeInOutCubic":
			return iTween.EaseType.easeInOutCubic;  
		case "easeInOutElastic":
			return iTween.EaseType.easeInOutElastic;  
		case "easeInOutExpo":
			return iTween.EaseType.easeInOutExpo;  
		case "easeInOutQuad":
			return iTween.EaseType.easeInOutQuad;  
		case "easeInOutQuart":
			return iTween.EaseType.easeInOutQuart;  
		case "easeInOutQuint":
			return iTween.EaseType.easeInOutQuint;  
		case "easeInOutSine":
			return iTween.EaseType.easeInOutSine;  
		case "easeInQuad":
			return iTween.EaseType.easeInQuad;  
		case "easeInQuart":
			return iTween.EaseType.easeInQuart;  
		case "easeInQuint":
			return iTween.EaseType.easeInQuint;  
		case "easeInSine":
			return iTween.EaseType.easeInSine;  
		case "easeOutBack":
			return iTween.EaseType.easeOutBack;  
		case "easeOutBounce":
			return iTween.EaseType.easeOutBounce;  
		case "easeOutCirc":
			return iTween.EaseType.easeOutCirc;  
		case "easeOutCubic":
			return iTween.EaseType.easeOutCubic;  
		case "easeOutElastic":
			return iTween.EaseType.easeOutElastic;  
		case "easeOutExpo":
			return iTween.EaseType.easeOutExpo;  
		case "easeOutQuad":
			return iTween.EaseType.easeOutQuad;  
		case "easeOutQuart":
			return iTween.EaseType.easeOutQuart;  
		case "easeOutQuint":
			return iTween.EaseType.easeOutQuint;  
		case "easeOutSine":
			return iTween.EaseType.easeOutSine;  
		case "linear":
			return iTween.EaseType.linear;  
		case "punch":
			return iTween.EaseType.punch;  
		case "spring":
			return iTween.EaseType.spring;  
		default:
			return iTween.EaseType.easeInOutQuad;       
		}
	}
	/// <summary>
	/// Builds the panel as a triangle fan. Vertex 0 is the center, and the rest trace the outline
	/// counterclockwise from the right edge, sweeping a quarter arc at each corner in Grade steps.
	/// </summary>
	public void CreatMesh()
	{
		Vector3 Unit_Right = new Vector3(0,0,0);
		Vector3 Unit_BottomRight = new Vector3(2,-1,0);
		Vector3 Unit_BottomLeft = new Vector3(-2,-1,0);
		Vector3 Unit_TopLeft = new Vector3(-2,1,0);
		Vector3 Unit_TopRight = new Vector3(2,1,0); 
		Vector3 Unit_Center = new Vector3(0,0,0);
		float hj =f [2] / 2;
		float vj=f [3] / 2;
		// The corner radius is clamped to the smaller half-extent so the arc centers never pass
		// the middle. For example, width 4, height 2 and radius 3 give hj 2, vj 1 and r 1. A
		// radius of 0 collapses each arc onto its corner and yields a plain rectangle.
		float r=f [32];
		float y,x,Grade = 30;
		List<Vector3> pts = new List<Vector3>();
		if (hj < vj) 
		{
			if (r > hj){r = hj;}
		} 
		else 
		{
			if (r > vj){r = vj;}
		}
		// Index 0 must stay the center, because every triangle below uses it as the shared apex.
		pts.Add(Unit_Center);
		pts.Add (new Vector3(hj,-1*(vj-r) ,0f));
		// Top-right arc, with the angle rising from 0 toward a quarter turn around (hj - r, vj -
		// r).
		for (float i = 0; i < 1.57f; i += 1.57f / Grade) 
		{
			y = r * Mathf.Sin(i);
			x = r * Mathf.Cos(i);
			pts.Add( new Vector3(hj-r + x,vj-r+ y,0f));
		}
		pts.Add (new Vector3(hj-r,vj ,0f));
		// Top-left arc, with the angle falling back toward 0 and mirrored in x.
		for (float i = 1.57f; i > 0.0f; i -= 1.57f / Grade) 
		{
			y = r * Mathf.Sin(i);
			x = r * Mathf.Cos(i);
			pts.Add( new Vector3(-1*(hj-r)-x,vj-r+ y,0f));
		}
		pts.Add (new Vector3(-1*(hj),-1*(vj-r) ,0f));
		// Bottom-left arc, mirrored in both axes.
		for (float i = 0; i < 1.57f; i += 1.57f / Grade) 
		{
			y = r * Mathf.Sin(i);
			x = r * Mathf.Cos(i);
			pts.Add( new Vector3(-1*(hj-r)-x,-1*(vj-r)-y ,0f));
		}
		pts.Add (new Vector3(-1*(hj-r),-1*(vj) ,0f));
		// Bottom-right arc, which ends beside the first outline point so the closing triangle
		// spans only a short gap.
		for (float i = 1.57f; i > 0.0f; i -= 1.57f / Grade) 
		{
			y = r * Mathf.Sin(i);
			x = r * Mathf.Cos(i);
			pts.Add( new Vector3(hj-r + x,-1*(vj-r)-y ,0f));
		}
		for(int i=0;i<pts.Count;i++)	
		{
			// Vertices are set before triangles because Unity rejects triangle indices that point
			// past the current vertex count.
			myBackGroundTextObject.GetComponent<MeshFilter>().mesh.vertices= pts.ToArray() ;
		}
		List<int> tri = new List<int>();
		// Each triangle joins outline point i, the center and point i + 1. The extra triangle
		// after the loop closes the fan from the last outline point back to point 1.
		for (int i = 1; i< pts.Count - 1; i++)  
		{
			tri.Add(i);
			tri.Add(0);
			tri.Add(i+1);
		}
		tri.Add(pts.Count - 1);
		tri.Add(0);
		tri.Add(1);
		myBackGroundTextObject.GetComponent<MeshFilter>().mesh.triangles=tri.ToArray() ;
		// Normals and bounds are recomputed from the new geometry; the bounds are what camera
		// culling tests against.
		myBackGroundTextObject.GetComponent<MeshFilter>().mesh.RecalculateNormals();
		myBackGroundTextObject.GetComponent<MeshFilter>().mesh.RecalculateBounds();
		myBackGroundTextObject.GetComponent<MeshFilter>().mesh.Optimize();
	}
}
