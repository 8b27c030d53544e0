using UnityEngine;

/// <summary>
/// Shifts the object once at start by an offset scaled by how far the aspect scale for 1.5 falls
/// below 1.
/// </summary>
public class PixelHack : MonoBehaviour {

	public float pixelHackX;
	public float pixelHackY;

	// Use this for initialization
	void Start () {
		Vector3 vec = this.transform.position;
		float pixelSize = 1.0f-GUIScaler.getAspectScale(1.5f);
		// With an aspect scale of 0.8, a pixelHackX of 10 moves the object 2 units.
		vec.x += pixelHackX*pixelSize;
		vec.y += pixelHackY*pixelSize;
		this.transform.position = vec;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
