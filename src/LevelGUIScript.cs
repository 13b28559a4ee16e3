/*
 * Forwards a pause request to the ActionsHandler on the LevelManager object.
 */
using UnityEngine;

public class LevelGUIScript : MonoBehaviour {
    
	public void PauseTheGame () {
		ActionsHandler actionhandler = GameObject.Find("LevelManager").GetComponent<ActionsHandler>();
		actionhandler.PauseTheGame();
	}
}
