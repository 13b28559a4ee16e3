/*
 * Holds the chain's bound object in place until something tagged "Bird" enters this trigger, then
 * lets it fall. ChainMaker must set bindedObject and startSpawn before calling initTrigger.
 */
using UnityEngine;

public class ChainTrigger : MonoBehaviour {
    public GameObject bindedObject;
    public Transform startSpawn;
  
    public void initTrigger(BindedObject_Location bindedObjectLocation)
    {
        //Move the binded object to the first Spawn point
        if (bindedObjectLocation == BindedObject_Location.RIGHT)
        {
            // Places the object two units right or left of the start point at the same height.
            // Building a Vector2 sets z to 0.
            bindedObject.transform.position = new Vector2(startSpawn.position.x + 2, startSpawn.position.y);
        }
        else {
            bindedObject.transform.position = new Vector2(startSpawn.position.x - 2, startSpawn.position.y);
        }
        
        //Make the binded object's rigidbody kinematic
        Rigidbody2D rigidBody = bindedObject.GetComponent<Rigidbody2D>();
        // Kinematic keeps physics from pulling the object down until the trigger fires.
        rigidBody.isKinematic = true;
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        switch (collider.tag)
        {
            case "Bird":
                Rigidbody2D rigidBody = bindedObject.GetComponent<Rigidbody2D>();
                //Fall down binded object
                rigidBody.isKinematic = false;
                // Destroying the trigger makes the release happen only once.
                Destroy(gameObject);
                break;
        }
    }
}
