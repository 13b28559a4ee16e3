/*
 * Keeps this object's x at a fixed distance from the object tagged "Bird", measured at Start; y
 * and z are left alone.
 */
using UnityEngine;

public class FollowObject : MonoBehaviour {

	private Transform player;

	private float offsetX;

	void Start () 
	{
        var playerObject = GameObject.FindGameObjectWithTag("Bird");

        if (playerObject == null)
        {
            Debug.LogError("Couldn't find an object with tag 'BlindBird'!");
            return;
        }

        player = playerObject.transform;

		offsetX = transform.position.x - player.position.x;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// player stays null when Start found no bird, and then the object does not move.
		if(player!=null)
		{
			var desiredPos = transform.position;
			desiredPos.x = player.position.x + offsetX;
			transform.position = desiredPos;
		}
	}
}
