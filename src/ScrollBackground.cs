/*
 * Scrolls the material's texture horizontally at speed.
 */
using UnityEngine;

public class ScrollBackground : MonoBehaviour {
	
	
	public float speed;
	
	
	void Update () {
		
		// Time.time * speed % 1 keeps the offset below 1, so with speed 0.1 it wraps every 10 s.
		GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (Time.time * speed%1, 0f);
		
	}	
}
