/*
 * Runs the category menu: it hides the banner, seeds the saved current level and may prompt for a
 * rating. Its public methods play the attached AudioSource and load a category or story scene. The
 * prompt's buttons call back into cancelRateDialog, which stores the time of the refusal, or
 * okRateDialog, which sets "israted" so Start never prompts again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CategoriesManager : MonoBehaviour {
    public GameObject dialogPrefab;
    private GameObject rateDialog = null;
    void Start () {

		IntializationsManager.hideBanner();

		// A fresh install has no saved progress, so the first level of the first city becomes the
		// current one.
		if(PlayerPrefs.GetString("CurrentLevel") == string.Empty) {
			PlayerPrefs.SetString("CurrentLevel","Level1_1");
		}
				Debug.Log("Checking israted");
				Debug.Log(PlayerPrefs.GetInt("israted"));
		if (PlayerPrefs.GetInt("israted",0)!=1) {
			Debug.Log("Start Checking");
			//Check  Count
			var rescuedBirds = PlayerPrefs.GetInt("RescuedBirds");
			// A rating prompt is only considered after at least three rescued birds.
			if (rescuedBirds >= 3) {
				//Check try time
				Debug.Log("Greater than 3");
				var now = DateTime.Now;
				// Time is kept as a TimeSpan since 1970. cancelRateDialog stores the same kind of
				// value as text, and TimeSpan.Parse reads it back.
				var ts = now.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc));
				var lastAskedForRate = PlayerPrefs.GetString("lastaskedforrate");
				// With nothing stored, lastChecked equals now and timeDiff is zero, so only the
				// empty-string test below lets the first prompt show.
				TimeSpan lastChecked = ts;
				if (lastAskedForRate != string.Empty)
				{
					lastChecked = TimeSpan.Parse(PlayerPrefs.GetString("lastaskedforrate"));
				}

				var timeDiff = ts - lastChecked;
				Debug.Log("lastAskedForRate"+lastAskedForRate);
				// Days > 1 needs at least two whole days. A refusal 47 hours ago gives Days 1 and
				// no prompt, while 49 hours gives Days 2.
				if (timeDiff.Days > 1 || lastAskedForRate == string.Empty)
				{
					//Show dialog
				Debug.Log("Show dialog");
					rateDialog = Instantiate(dialogPrefab) as GameObject;
					DialogScript script = rateDialog.GetComponent<DialogScript>();
					script.dialogText = "Blind Bird needs your rate!";
					script.cancelButtonText = "Thanks, Later";
					script.okButtonText = "Go There";
					script.OnCancelClicked += cancelRateDialog;
					script.OnOkClicked += okRateDialog;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// GetKey is true on every frame the key is held, so Escape quits the app from this menu.
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();	
		}
	}
	
	public void OpenCityOfPipes()
	{
		GetComponent<AudioSource>().Play();
		Application.LoadLevel("CityMenu");
	}
	
	public void OpenVillageOfTrees()
	{
		GetComponent<AudioSource>().Play();
		Application.LoadLevel("GreenLandMenu");
	}
	
	public void OpenHalloweenCity()
	{
		GetComponent<AudioSource>().Play();
		Application.LoadLevel("HalloweenMenu");
	}

	public void OpenMyStory()
	{
		GetComponent<AudioSource>().Play();
		Application.LoadLevel("Story");
	}


    public void openRateBoard()
    {
        string appStoreLink = "https://play.google.com/store/apps/details?id=com.example.blindbird";
        PlayerPrefs.SetInt("israted", 1);
        Application.OpenURL(appStoreLink);
    }

    void cancelRateDialog()
    {
        var now = DateTime.Now;
        var ts = now.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc));
        // Start reads this value to wait at least two days before asking again.
        PlayerPrefs.SetString("lastaskedforrate", ts.ToString());
        if (rateDialog)
        {
            Destroy(rateDialog);
        }
    }


    void okRateDialog()
    {
        if (rateDialog)
        {
            Destroy(rateDialog);
        }

        openRateBoard();

    }
}
