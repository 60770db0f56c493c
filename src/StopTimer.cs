/*
 * A finish trigger. A Player entering it stops Timer's stopwatch, zeroes the count, sets the
 * static finishedPlatformer flag, and shows the results object, which Start hides.
 */
using UnityEngine;
using TMPro;
using Photon.Pun;

public class StopTimer : MonoBehaviourPun
{
    public AudioSource finishSound;

    public GameObject TimerResults;

    public static bool finishedPlatformer = false;

    // Start is called before the first frame update
    public void Start()
    {
        TimerResults.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            finishSound.Play();
            finishedPlatformer = true;
            Timer.stopWatchActive = false;

            // The results keep the last time, because Timer copies into them only while the
            // stopwatch runs.
            Timer.startTime = 0;    
            TimerResults.SetActive(true); 

        }


    }

}
