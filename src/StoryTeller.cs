/*
 * Plays the intro slide by slide: each slide is shown for TimeOfDisplay seconds, then this object
 * is tweened to the next slide's position while the camera fades. The tween's oncomplete callback
 * either starts the next display period or, after the last slide, waits four seconds and loads
 * Menu. A new touch skips straight to Menu at any time.
 */
using UnityEngine;
using System.Collections;

public class StoryTeller : MonoBehaviour {
	
	public GameObject[] StorySlides;

	public int IndexOfImage;

	public float TimeOfDisplay=2;
	public float TimeOfMovment = 2;
	private float timer;
	private bool isMoving;
	private bool isDisplaying;
	private bool startFading;
	// Use this for initialization
	void Start () 
	{
		if(StorySlides!=null)
		{
		Transform positionOfLoader = StorySlides[IndexOfImage].transform;
		// Translate moves the object by the slide's position rather than to it, so it lands on the
		// slide only when it starts at the origin.
		gameObject.transform.Translate(positionOfLoader.position);
		}
		
		isDisplaying= true;
		timer = 0;
				}
	
	// Update is called once per frame
	void Update () 
	{
		
		// go back to menu can skip intro
		if(Input.touchCount>0)
		{
		Touch touch = Input.touches[0];
		if(touch.phase == TouchPhase.Began)
				Application.LoadLevel("Menu");
		}
		
		if(isDisplaying)
		{
			if(timer>TimeOfDisplay)
				{
					timer = 0;
			
					// Display stops while the tween runs; MoveToAnother, named in oncomplete,
					// turns it back on.
					isDisplaying = false;
					IndexOfImage++;
					if(IndexOfImage==StorySlides.Length)
							IndexOfImage =0;
					Transform positionOfLoader = StorySlides[IndexOfImage].transform;
					iTween.MoveTo(gameObject,iTween.Hash("time",TimeOfMovment,"x",positionOfLoader.position.x
					            ,"y",positionOfLoader.position.y
					           ,"oncomplete","MoveToAnother","easetype","easeInOutBack"));
					iTween.CameraFadeAdd();
					// take the screen out
					iTween.CameraFadeTo(0.2f,0.7f);
					startFading = true;
				}
				else
				{
					// startFading makes the fade-in run on the first display frame after a move
					// has finished.
					if(startFading)
					{
					iTween.CameraFadeAdd();
					// bring it back
					iTween.CameraFadeFrom(0,.3f);
					startFading = false;
					}
				timer += Time.deltaTime;
				}
				
				
			}
	}
	
	void MoveToAnother()
	{
		// Reaching the last slide ends the show: isDisplaying stays false, and the coroutine loads
		// Menu 4 seconds later.
		if(IndexOfImage>=StorySlides.Length-1)
		{
		StartCoroutine("LoadThePlayingStage", 4);
			// do the coroutine
		}
		else
		{
		isDisplaying = true;
		timer=0;
		}
	}
	
	IEnumerator LoadThePlayingStage (float waitsecond) {
		yield return new WaitForSeconds(waitsecond); 
		Application.LoadLevel("Menu");
	}
}
