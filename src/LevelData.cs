/*
 * Marks the level as passed when the progress flag stored under this scene's name is 1, which
 * RotateTheGear writes on the first completion.
 */
using UnityEngine;

public class LevelData : MonoBehaviour {

    public bool isPassed = false;
    public string MenuSceneName = "Menu";
    public int levelNumber = 1;

	void Start () {

        if(PlayerPrefs.GetInt(Application.loadedLevelName) == 1)
        {
            isPassed = true;
        }


	}
}
