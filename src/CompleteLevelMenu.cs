/*
 * Sets up the end-of-level panel whose flags, set by RotateTheGear, pick which background shows.
 * It offers next level, menu, replay and resume actions, each of which reads the scene's
 * "LevelManager" object.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class CompleteLevelMenu : MonoBehaviour {

    public Button[] Buttons;
    public GameObject[] Backgrounds;
    public Text rescuedBirds;


    public bool isLevelCompleted;
    public bool isFailed;
    public bool isPaused;

    void Start()
    {
        LevelData ld = GameObject.Find("LevelManager").GetComponent<LevelData>();
        // isPaused wins over isFailed. With neither set, Backgrounds[0] shows, which is the
        // completed view.
        if (isPaused)
        {
            Backgrounds[2].SetActive(true);
            Buttons[1].interactable = true;
        }
        else if(isFailed)
        {
            Backgrounds[1].SetActive(true);
        }
        else
        {
            Backgrounds[0].SetActive(true);
        }
        // Buttons[3] turns on only when the saved current level is a different scene from this
        // one.
        if (PlayerPrefs.GetString("CurrentLevel") != Application.loadedLevelName)
        {
            Buttons[3].interactable = true;
        }

        // Replaces "#" with the count and adds "s" only above one: 1 gets no suffix, while 3 gets
        // "s".
        if (PlayerPrefs.GetInt("RescuedBirds") <= 1)
        {
            rescuedBirds.text = rescuedBirds.text.Replace("#", PlayerPrefs.GetInt("RescuedBirds")+"");
        }
        else
        {
            rescuedBirds.text = rescuedBirds.text.Replace("#", PlayerPrefs.GetInt("RescuedBirds") + "") + "s";
        }
    }


    public void loadNextLevel()
    {
        LevelData ld = GameObject.Find("LevelManager").GetComponent<LevelData>();
        string levelName = Application.loadedLevelName;
        // Keeps the part before "_" and adds one to levelNumber, so "Level2_5" with levelNumber 5
        // becomes "Level2_6".
        levelName = levelName.Split('_')[0] + "_" + (ld.levelNumber + 1);
        // If the next level is not passed (flag 0), the player goes to the saved current level
        // instead.
        if(PlayerPrefs.GetInt(levelName) == 0)
        {
            Application.LoadLevel(PlayerPrefs.GetString("CurrentLevel"));
        }
        else
        {
            Application.LoadLevel(levelName);
        }
    }

    public void loadMenu()
    {
        Application.LoadLevel(GameObject.Find("LevelManager").GetComponent<LevelData>().MenuSceneName);
    }

    public void replay()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
    public void resume()
    {
        ActionsHandler actionHandler = GameObject.Find("LevelManager").GetComponent<ActionsHandler>();
        actionHandler.ResumeTheGame();
        // The panel removes itself once the game resumes.
        Destroy(gameObject);
    }
}
