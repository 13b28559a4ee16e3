using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives a city's level select. Buttons show passed, locked or current state from saved progress
/// and load their scene when clicked. A fixed sequence of presses through unlockLevels opens every
/// level on screen.
/// </summary>
public class LevelsManager : MonoBehaviour {
	public Button[] LevelsItems;
	public Sprite Passed_Sprite;
	public Sprite Locked_Sprite;
	public Sprite CurrentLevel_Sprite;
	string UNLockKey = string.Empty;
	// Use this for initialization
	void Start () {

        IntializationsManager.hideBanner();


        enablePassedLevels();
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKey(KeyCode.Escape))
		{
			Go_Back();
		}
	}
	
	public void Go_Back()
	{
		Application.LoadLevel("Menu");
	}
	
	public void Load_Level(string Level_Name)
	{
		GetComponent<AudioSource>().Play();
		Application.LoadLevel(Level_Name);
	}
	
	
	void enablePassedLevels() {
		
		for(int i =0 ; i < LevelsItems.Length ; i++) {
			Button item = LevelsItems[i];

            ButtonData data = item.GetComponent<ButtonData>();

			// Each button's ButtonData.levelname is both the PlayerPrefs key and the scene name.
			int isPassed = PlayerPrefs.GetInt(data.levelname);
			if(isPassed == 1) {
				item.image.sprite = Passed_Sprite;
			} else {
				item.interactable = false;
			}


			// This check runs after the passed test, so the current level always shows its own
			// sprite and stays clickable.
			if(PlayerPrefs.GetString("CurrentLevel") == data.levelname)
			{
				item.image.sprite = CurrentLevel_Sprite;
				item.interactable = true;
			}
		}
	}

	/// <summary>
	/// UNLockKey tracks progress through the press sequence 2, 2, 1, 2, 1, 1. The last press swaps
	/// sprites and enables every button for this visit only, saving nothing. A press that matches
	/// no branch leaves UNLockKey as it was.
	/// </summary>
	public void unlockLevels(int buttonId) {
        if (buttonId == 1)
        {
            if (UNLockKey == "58")
            {
                UNLockKey = "582";
            }
            else if (UNLockKey == "5829")
            {
                UNLockKey = "58295";
            }
            else if (UNLockKey == "58295")
            {
                UNLockKey = "582954";
                //unlock all
                for (int i = 0; i < LevelsItems.Length; i++)
                {
                    Button item = LevelsItems[i];
                    item.image.sprite = CurrentLevel_Sprite;
                    item.interactable = true;
                }


            }
        }
        else if (buttonId == 2)
        {
            if (UNLockKey == string.Empty)
            {
                UNLockKey = "5";
            }
            else if (UNLockKey == "5")
            {

                UNLockKey = "58";
            }
            else if (UNLockKey == "582")
            {
                UNLockKey = "5829";
            }
        }
	}
}
