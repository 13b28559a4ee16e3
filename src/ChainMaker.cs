/*
 * Builds a hanging chain at runtime from chainLength link prefabs, each hinged to the one before.
 * bindedObject is cloned as the last link and handed to chainTrigger, which places it and holds it
 * until a bird releases it.
 */
using UnityEngine;

public class ChainMaker : MonoBehaviour
{

    public GameObject chainLink;
    public Transform startPoint;
    public int chainLength;
    public GameObject bindedObject;
    public ChainTrigger chainTrigger;
    public BindedObject_Location bindedObjectLocaiton;
    
    // Use this for initialization
    void Start()
    {
        GameObject parent = startPoint.gameObject;
        // Each new link becomes the parent of the next. With chainLength 3 the hinges run
        // startPoint, link1, link2, link3, then the bound object.
        for (int i = 0; i < chainLength; i++)
        {
            parent = addChainLink(parent,chainLink);
        }
        //Add the binded object
        var bindedObjectCloned = addChainLink(parent, bindedObject);
        chainTrigger.bindedObject = bindedObjectCloned;
        chainTrigger.startSpawn = startPoint;
        chainTrigger.initTrigger(bindedObjectLocaiton);
    }

    private GameObject addChainLink(GameObject linkParent, GameObject prefab)
    {
        // Every clone spawns at startPoint, and the hinges pull them into a chain. Both prefabs
        // need a HingeJoint2D.
        GameObject link = Instantiate(prefab, startPoint.position, Quaternion.identity) as GameObject;
        //make it child of chain
        link.transform.parent = gameObject.transform;
        //Edit HingeJoint2D Component,set connected rigidbody
        HingeJoint2D joint2d = link.GetComponent<HingeJoint2D>();
        joint2d.connectedBody = linkParent.GetComponent<Rigidbody2D>();
        return link;
    }

}
