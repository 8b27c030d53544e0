/*
 * Spins the loading sprite about the view axis at animSpeed degrees per second.
 */
using UnityEngine;

public class LoadingAnimScript : MonoBehaviour {

    public GameObject loadingSprite;
    public float animSpeed;
    public SpriteText loadingText;
    
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
        loadingSprite.transform.Rotate(-Vector3.forward, animSpeed * Time.deltaTime);
    }
}
