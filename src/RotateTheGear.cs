/*
 * Acts as a pass trigger for the bird: each pass turns the gears, scrolls the rope and opens one
 * step of the cage. When exactly one "PassTrigger" object remains, it instead saves progress,
 * unlocks the next level and frees the jailed bird with fireworks and sounds. Two seconds later
 * Update spawns the completion menu and an interstitial. Cage is static and shared by all
 * instances, and each instance's Start finds it again.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class RotateTheGear : MonoBehaviour {

	private bool isLastObstacle = false;

    public GameObject Menu;

	static GameObject Cage;

    private float timer = 0;
    private bool isShowMenu;

	void Start () {

		Cage = GameObject.Find("Cage");

	}

    void Update()
    {
        // Only the last-obstacle branch sets isShowMenu and timer. The menu appears on the first
        // frame after timer passes 2 seconds, and clearing isShowMenu stops further copies.
        if (isShowMenu)
        {
            if (timer > 2f)
            {
                isShowMenu = false;
                Instantiate(Menu, new Vector3(0, 0, -10), Quaternion.identity);

                IntializationsManager.showInterstital();
            }
            else
            {
                timer += Time.deltaTime;
            }
        }
    }

	void OnTriggerEnter2D(Collider2D collider)
	{
		switch (collider.tag)
		{
		case "Bird":
            GameObject[] gears = GameObject.FindGameObjectsWithTag("Gear");

            foreach (GameObject gear in gears)
            {
                // iTween's RotateBy counts whole turns, so -0.2 turns each gear 72 degrees about z
                // over one second.
                iTween.RotateBy(gear, new Vector3(0, 0, -0.2f), 1);
            }

            ScrollRope ropeScroller = GameObject.Find("Rope").GetComponent<ScrollRope>();

			if (ropeScroller == null) {
				Debug.Log("rope not found");
            }
            else
            {
                ropeScroller.StartScroll();
            }

			// Exactly one tagged object left means this pass is the last obstacle.
			if(GameObject.FindGameObjectsWithTag("PassTrigger").Length == 1){
                isLastObstacle = true;
			}else{
			    isLastObstacle = false;
			}
            if (isLastObstacle)
            {
				GameObject levelGui = GameObject.FindGameObjectWithTag("LevelGUI");

                if(levelGui != null){
                    Destroy(levelGui);
                }
				LevelData ld = GameObject.Find("LevelManager").GetComponent<LevelData>();
				ld.isPassed = true;


				var rescuedBirds = PlayerPrefs.GetInt("RescuedBirds");
                // Progress is written only on the first completion of this scene, so replays skip
                // the count and the unlocks.
                if (PlayerPrefs.GetInt(Application.loadedLevelName) == 0)
                {
                    rescuedBirds++;
                    PlayerPrefs.SetInt("RescuedBirds", rescuedBirds);

                    PlayerPrefs.SetInt(Application.loadedLevelName ,1);
                    // Level 12 ends a city: the green land city opens "Level2_1", the city opens
                    // "Level3_1", and the Halloween city shows the final dialog if it is set.
                    if (ld.levelNumber == 12) {
                        //unlock next city
                        if (ld.MenuSceneName == "GreenLandMenu")
                        {
                            PlayerPrefs.SetString("CurrentLevel", "Level2_1");
                        }
                        else if (ld.MenuSceneName == "CityMenu")
                        {
                            PlayerPrefs.SetString("CurrentLevel", "Level3_1");
                        }
                        else if (ld.MenuSceneName == "HalloweenMenu")
                        {
							GameObject finalDialog = GameObject.Find("LevelManager").GetComponent<ActionsHandler>().FinalDialog;
							if(finalDialog!= null)
							{
								finalDialog.SetActive(true);
							}
                        }
                    }
                    else
                    {
                        string levelName = Application.loadedLevelName;
						// "Level1_4" with levelNumber 4 becomes current level "Level1_5".
						levelName = levelName.Split('_')[0] + "_";	
						PlayerPrefs.SetString("CurrentLevel", levelName + (ld.levelNumber + 1));
                    }
                    PlayerPrefs.Save();
                }
				// The renderer is switched off at the end of this branch. A later bird entry still
				// turns the gears and scrolls the rope but skips the celebration.
				if (!GetComponent<Renderer>().enabled)
					return;
                
				Animator birdCageAnimator = Cage.GetComponent<Animator>();
				birdCageAnimator.SetTrigger("Open_LastStep");
				//disable blind bird


				GameObject birdObject = GameObject.FindGameObjectWithTag("Bird");
				// Kinematic and with its controller disabled, the bird stops responding to physics
				// and input. iTween then levels it and moves it to two units left of the cage over
				// 1.5 s.
				birdObject.GetComponent<Rigidbody2D>().isKinematic = true;

				BlindBirdController birdController = birdObject.GetComponent<BlindBirdController>();

				birdController.enabled = false;


				iTween.RotateTo(birdObject,new Vector3(0,0,0),0.1f);
				iTween.MoveTo(birdObject,iTween.Hash("x",Cage.transform.position.x - 2, "y" ,birdObject.transform.position.y, "time",1.5f, "easetype", "linear"));


				FlyTheBird flyTheBird  = Cage.GetComponent<FlyTheBird>();

				flyTheBird.FlyTheJailedBird();


				//Play FIreWorks
				PlayFireworks fireworks = Cage.GetComponent<PlayFireworks>();
				fireworks.Play();

				// The cage's second AudioSource plays at once and the first follows 0.8 s later,
				// so the cage needs at least two.
				AudioSource celebrateAudio = Cage.GetComponents<AudioSource>()[1];

				celebrateAudio.Play();

				Cage.GetComponent<AudioSource>().PlayDelayed(0.8f);
				//Play Animation on Animals
				
				GameObject[] animals = GameObject.FindGameObjectsWithTag("Animals");
				
				foreach(GameObject animal in animals)
				{
					Animator anim = animal.GetComponent<Animator>();
					if(anim != null)
					{
						anim.SetTrigger("Be_Funny");
					}
				}
				timer = 0;
				isShowMenu = true;

                // The flags are set on the Menu object before Update instantiates it, so the copy
                // starts in the completed state.
                CompleteLevelMenu completedMenu = Menu.GetComponent<CompleteLevelMenu>();
				completedMenu.isLevelCompleted = true;
				completedMenu.isFailed = false;
				completedMenu.isPaused = false;

				GetComponent<Renderer>().enabled = false;
            }
            else
            {

                Animator birdCageAnimator = Cage.GetComponent<Animator>();
				birdCageAnimator.SetTrigger("Open_Step");
                // A non-final trigger removes itself after opening one cage step.
                Destroy(gameObject);

            }
			break;
		}
    }
}
