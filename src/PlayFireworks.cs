/*
 * Spawns one firework at each spawn point and staggers their sounds.
 */
using UnityEngine;

public class PlayFireworks : MonoBehaviour {

    public Transform[] spwans;

    public GameObject fireworks;

    public void Play()
    {


        float delay = 2.4f;
        foreach (Transform spawn in spwans)
        {
            GameObject firework = Instantiate(fireworks, spawn.position, Quaternion.identity) as GameObject;
            firework.GetComponent<AudioSource>().PlayDelayed(delay);
            // The sounds start one second apart: 2.4 s, 3.4 s, 4.4 s, and so on.
            delay += 1;
        }


    }
}
