using UnityEngine;

public class MenuSwipe : MonoBehaviour {

	public GUIText debugtext;

	void Start () {
	
		
	}
	
	// Update is called once per frame
	void Update () {


		//Check if there is touch input

		if(Input.touches.Length != 1) return; //If there is no touch input, it's the end of the list of update

		//There is a touch input

		if(Input.touches[0].phase != TouchPhase.Moved) return; //If it's not moving the touch then its the end of the list of update
		//Update here when we move the touch

		iTween.MoveTo(this.gameObject,iTween.Hash("x",gameObject.transform.position.x + Input.touches[0].deltaPosition.x,"time",Input.touches[0].deltaTime));

		debugtext.text = "Speed: X: " + this.gameObject.transform.position.x + " Time:" + Input.touches[0].deltaPosition.x;
	
	}
}
