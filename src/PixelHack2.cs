using UnityEngine;

/// <summary>
/// Same start-time shift as PixelHack, but it also logs the factor used.
/// </summary>
public class PixelHack2 : MonoBehaviour {

	public float pixelHackX;
	public float pixelHackY; 

	// Use this for initialization
	void Start () {
		Vector3 vec = this.transform.position;
		// A factor of 0 means the aspect scale for 1.5 is exactly 1, and the object is not moved.
		float pixelSize = 1.0f - GUIScaler.getAspectScale(1.5f);
		Debug.Log ("aspect hack:"+pixelSize);
		vec.x += pixelHackX*pixelSize;
		vec.y += pixelHackY*pixelSize;
		this.transform.position = vec;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
