/*
 * Makes a GUITexture act as a touch button: each frame CheckHit tests the first touch against it
 * and swaps the Normal, Hover and Disbaled textures from ButtonData. It reports a press only when
 * the touch ends over an enabled button. A press with TagID "1001" pauses the game through
 * ActionsHandler.
 */
using UnityEngine;

public class ButtonsHandler : MonoBehaviour {
    private ButtonData buttonData;
    private GUITexture myTexture;

    // Use this for initialization
    void Start() {
        buttonData = gameObject.GetComponent<ButtonData>();
        myTexture = gameObject.GetComponent<GUITexture>();

        // A disabled button shows its disabled texture from the start, not only once touched.
        if (buttonData.isDisabled) {
            myTexture.texture = buttonData.Disbaled;
        }
    }

    // Update is called once per frame
    void Update() {
        if (Input.touchCount > 0) {
            // Get only the first touch
            Touch touch = Input.GetTouch(0);

            // Only the first touch is checked, so a second finger can't press a button.
            if (CheckHit(myTexture, touch)) {
                switch (buttonData.TagID) {
                    case "1001":
						ActionsHandler actionhandler = GameObject.Find("LevelManager").GetComponent<ActionsHandler>();
						actionhandler.PauseTheGame();
                        break;
                }
            }

        }
    }

    private bool CheckHit(GUITexture guiTexture, Touch touch) {
        Texture normalTex = buttonData.Normal;
        Texture hoverTex = buttonData.Hover;

        /// Check if we're touching the button
        if (guiTexture.HitTest(touch.position)) {
            // Touches on a disabled button never press it.
            if (buttonData.isDisabled) {
                myTexture.texture = buttonData.Disbaled;
                return false;
            }

            switch (touch.phase) {
                // Finger first touches the screen
                case TouchPhase.Began:
                    guiTexture.texture = hoverTex;
                    break;
                // Finger is touching and moving the screen
                case TouchPhase.Moved:
                    guiTexture.texture = hoverTex;
                    break;
                // Finger is touching the screen, but not moving
                case TouchPhase.Stationary:
                    break;
                // Finger released the screen
                case TouchPhase.Ended:
                    //Play sound
                    GetComponent<AudioSource>().Play();
                    // Release over the button is the press: it plays this object's AudioSource and
                    // returns true. A finger lifted elsewhere goes to the else branch, which
                    // resets the texture.
                    return true;
                // Finger touched the screen, but was cancelled by the OS
                case TouchPhase.Canceled:
                    guiTexture.texture = normalTex;
                    break;
            }
        }
        else { /// We're not touching the button
            guiTexture.texture = buttonData.isDisabled ? buttonData.Disbaled : normalTex;
        }

        return false;
    }
}
