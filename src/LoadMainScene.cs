/*
 * Waits LoadAfterTime seconds, then sends a first launch to the story and later launches to the
 * menu.
 */
using System;
using UnityEngine;


public class LoadMainScene : MonoBehaviour {

    private float timer = 0;
    public float LoadAfterTime = 2f;

	void Awake()
	{

	}
	// Use this for initialization
	void Start () {
       
        
	}
    

	// Update is called once per frame
	void Update () {
      
	    if (timer < LoadAfterTime) {
            timer += Time.deltaTime;
        } else {

			var timeAgoStore = PlayerPrefs.GetString("FirstTimeIndicator");

			// An empty "FirstTimeIndicator" means first launch. Storing the ticks and saving at
			// once makes the next launch go straight to "Menu".
			if(timeAgoStore == string.Empty)
			{
				PlayerPrefs.SetString("FirstTimeIndicator",""+DateTime.Now.Ticks);
				PlayerPrefs.Save();
				Application.LoadLevel("Story");
			}else{
            Application.LoadLevel("Menu");
			}
        }


	}
}
