/*
 * Each physics step estimates where the hand on the object named Rope is, using its position and
 * scale. When that point reaches this object, it disables the FollowObject components on Rope and
 * Gear_Disk, and it turns them back on when the point drops behind again.
 */
using UnityEngine;
public class StopRopeMovement : MonoBehaviour
{
	private GameObject rope;
	private GameObject gear;
	
		private bool isRopeArrived;

void Start ()
{
		rope = GameObject.Find("Rope"); 
		gear = GameObject.Find("Gear_Disk");
}
	
	void FixedUpdate ()
	{
		
		// For example, a rope at x 2 with scale 8 gives 2 + 8/4 - 1.75 = 2.25.
		float ropeHandPositionX = rope.transform.position.x+rope.transform.localScale.x/4f-1.75f;
		if(ropeHandPositionX>=gameObject.transform.position.x)
		{
				// isRopeArrived makes each toggle happen once per crossing rather than on every
				// step.
				if(!isRopeArrived)
				{
				FollowObject follower = rope.GetComponent<FollowObject>();
				follower.enabled = false;
				follower = gear.GetComponent<FollowObject>();
				follower.enabled=false;
				isRopeArrived = true;
				}
		}
		
	else if (ropeHandPositionX< gameObject.transform.position.x && isRopeArrived)//retrieve it back
		{
				FollowObject follower = rope.GetComponent<FollowObject>();
				follower.enabled = true;
				follower = gear.GetComponent<FollowObject>();
				follower.enabled=true;
				isRopeArrived = false;
		}
		
	}
	}
