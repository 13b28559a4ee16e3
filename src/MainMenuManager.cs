/*
 * Handles touch on the main menu's GUITexture buttons. Each frame the first touch is tested
 * against every item. An item swaps between its ButtonData normal and hover textures, and loads
 * its scene when a touch ends on it.
 */
using UnityEngine;

public class MainMenuManager : MonoBehaviour {

	#region Fields

	public GUITexture[] MenuItems;

	#endregion
	
	#region Unity Methods

    void Start()
    {
       
    }

	void Update () {
		if(Input.GetKey(KeyCode.Escape))
        {
			Application.Quit();
			return;
		}
		// Input
		if(Input.touchCount > 0) {
			Touch touch = Input.GetTouch(0);
			
			for(int i = 0; i < MenuItems.Length; i++) {
				GUITexture guiTexture = MenuItems[i];
				CheckHit(guiTexture, touch);
			}
		}	
	}
	#endregion
	
	#region Helper Methods
    bool CheckHit(GUITexture guiTexture, Touch touch)
    {
        ButtonData buttonData = guiTexture.GetComponent<ButtonData>();
        Texture2D normalTexture = buttonData.Normal;
        Texture2D hoverTexture = buttonData.Hover;
        // Began or Stationary over the item shows hover, while Moved leaves the texture as it is.
        if (guiTexture.HitTest(touch.position))
        {
            if (touch.phase == TouchPhase.Began)
            {
                // show up
                guiTexture.texture = hoverTexture;
            }
            else if (touch.phase == TouchPhase.Stationary)
            {
                // show up
                guiTexture.texture = hoverTexture;
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                GetComponent<AudioSource>().Play();
                // The scene loads on release, not on press, so a touch that ends off the item
                // loads nothing.
                Application.LoadLevel(buttonData.levelname);
                return true;
            }
            else if (touch.phase == TouchPhase.Canceled)
            {
                // opp back
                guiTexture.texture = normalTexture;
            }

        }
        else 
        {

            // A touch elsewhere resets this item to its normal texture.
            guiTexture.texture = normalTexture;
        }
        return false;
    }
	#endregion
}
