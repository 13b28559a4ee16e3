/*
 * Plays the gear clip and scrolls the renderer's texture sideways, then stops on its own after
 * scrollTime seconds.
 */
using UnityEngine;

public class ScrollRope: MonoBehaviour
{
	public float speed;
	public bool DoScroll;
	public AudioClip gearSound;
	
	public float scrollTime = .2f;
	private float timer;
    private void Update()
    {
		if(DoScroll)
		{
        // The offset follows Time.time rather than the timer, so each burst picks up wherever
        // global time has reached; % 1 keeps it within one texture repeat.
        GetComponent<Renderer> ().material.mainTextureOffset = new Vector2 (Time.time * speed % 1, 0);
		timer += Time.deltaTime;
		if(timer >= scrollTime)
			{
			DoScroll = false;
			timer = 0;
			}
		}
    }
	
	public void StartScroll()
	{
		AudioSource audio = gameObject.GetComponent<AudioSource>();
		audio.PlayOneShot(gearSound);
		DoScroll = true;
	}

}
