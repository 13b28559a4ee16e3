/*
 * Removes this object the first time something tagged "Bird" enters its trigger.
 */
using UnityEngine;

public class OpenDoor : MonoBehaviour {
	
	void OnTriggerEnter2D(Collider2D collider)
	{
		switch (collider.tag)
		{
		case "Bird":
			Debug.Log("OpenStep");
			Destroy (gameObject);
			break;
		}
	}
}
