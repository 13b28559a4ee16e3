/*
 * After waiting delayBeforeStart seconds, moves the object forward at speed while swinging it
 * along direction by a sine of global time.
 */
using UnityEngine;

/// <summary>
/// script that allow the hedgehog to make shape of sine wave for
/// the duration availability of this script.
/// </summary>
public class SineWave : MonoBehaviour {
	
	private Vector3 basePosition; //position of local origin
	
	public float speed;
	public float amplitude;
	public float omega;
	
	public Vector3 direction; //direction of moevment
	private float timer;
	public float delayBeforeStart=0.2f;
	void Start()
	{
		basePosition = transform.position;
	}
	
	void Update() 
	{
		if(timer<delayBeforeStart)
		{
		timer+= Time.deltaTime;
		return;
		}
		basePosition += transform.forward * speed * Time.deltaTime;
        // The sine is added on top of the drifting base each frame, so the sideways swing never
        // builds up, and its phase follows Time.time.
        transform.position = basePosition + direction * amplitude * Mathf.Sin(omega * Time.time);
	}
}
