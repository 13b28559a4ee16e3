/*
 * Runs the level's pause, resume, tap-to-start and failure flows, all acting on the object tagged
 * Bird and its BlindBirdController. Pausing and resuming hinge on the PauseGameButton's
 * interactable flag, which BlindBirdController reads to decide whether a tap may unfreeze physics.
 * For that reason ResumeTheGame re-enables the button before the prompt appears.
 */
using UnityEngine;

public class ActionsHandler : MonoBehaviour {
	
    public GameObject TapToFlapMenu;
    public GameObject PauseMenu;
    public GameObject FinalDialog;

	void Start() {
        // A dialog set in the inspector is kept, so it may start inactive; else GameObject.Find,
        // which only returns active objects, looks it up. A missing one is skipped.
        if (FinalDialog == null) {
            FinalDialog = GameObject.Find("FinalDialog");
        }
        if (FinalDialog != null) {
            FinalDialog.SetActive(false);
        }
    }

    void Update() {
        if (Input.GetKey(KeyCode.Escape)) {
            LevelData levelData = gameObject.GetComponent<LevelData>();
            Application.LoadLevel(levelData.MenuSceneName);
        }
    }
	
    public void ShowTapToFlap() {
		GameObject player = GameObject.FindGameObjectWithTag("Bird");
		Rigidbody2D rbody = player.GetComponent<Rigidbody2D>();
		rbody.isKinematic = true;

        BlindBirdController blindController = player.GetComponent<BlindBirdController>();
        if (blindController) {
            blindController.isTapToFlapShown = true;
            blindController.enabled = true;
        }

        // The prompt is placed at the camera's current x, so it appears in view wherever the
        // camera has moved.
        Instantiate(TapToFlapMenu, new Vector3(Camera.main.gameObject.transform.position.x, 2.5F, -3), Quaternion.identity);
    }

    public void PauseTheGame() {
        //Disable bird controller
        GameObject player = GameObject.FindGameObjectWithTag("Bird");

        //Stop physics
        Rigidbody2D rbody = player.GetComponent<Rigidbody2D>();
        rbody.isKinematic = true;

        BlindBirdController blindController = player.GetComponent<BlindBirdController>();
        blindController.enabled = false;

        //Block pause click
        UnityEngine.UI.Button pauseButton = GameObject.Find("PauseGameButton").GetComponent<UnityEngine.UI.Button>();
        pauseButton.interactable = false;

        //Show paused menu
        CompleteLevelMenu paused = PauseMenu.GetComponent<CompleteLevelMenu>();
        paused.isPaused = true;
        Instantiate(PauseMenu, new Vector3(0, 0, -10), Quaternion.identity);
    }

    public void ShowMenuAfterDead() {
        //Disable bird controller
        GameObject player = GameObject.FindGameObjectWithTag("Bird");

        BlindBirdController blindController = player.GetComponent<BlindBirdController>();
        if (blindController) {
            blindController.enabled = false;
        }

        //Show paused menu
        CompleteLevelMenu paused = PauseMenu.GetComponent<CompleteLevelMenu>();
        // Unlike pausing, the body is not made kinematic here, so physics keep acting on the dead
        // bird.
        paused.isFailed = true;
        paused.isPaused = false;
        Instantiate(PauseMenu, new Vector3(0, 0, -10), Quaternion.identity);

        //Show interstitial
		IntializationsManager.showInterstital ();
    }
	
    public void ResumeTheGame() {
        UnityEngine.UI.Button pauseButton = GameObject.Find("PauseGameButton").GetComponent<UnityEngine.UI.Button>();
        pauseButton.interactable = true;
        // Physics stay frozen after this; the next tap hides the prompt and makes the body dynamic
        // again.
        ShowTapToFlap();
    }

    public void goToMenu() {
        Application.LoadLevel(gameObject.GetComponent<LevelData>().MenuSceneName);
    }
}
