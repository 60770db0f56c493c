/*
 * A stopwatch started when a Player enters this trigger. Its count and flags are static, so
 * ResetTimer and StopTimer can stop or clear it. Each fixed step writes the time to both the HUD
 * text and the results text.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Timer: MonoBehaviour
{
    public TextMeshProUGUI timerText;
    public TextMeshPro timerResults;

    public AudioSource StartTimer;

    public static bool stopWatchActive = false;
    public static bool PlayStartSound = false;


    public GameObject TimerResults;

    public static float startTime;

    // Start is called before the first frame update
    public void Start()
    {
        stopWatchActive = false;
        timerText.text = "" ;
        startTime = 0;
        PlayStartSound = false;

      

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            stopWatchActive = true;

            TimerResults.SetActive(false);
            StopTimer.finishedPlatformer = false;
            TimerResults.SetActive(false);

            if (PlayStartSound == false){
                 StartTimer.Play();
            } else {
                StartTimer.Stop();
            }


           

        }
    }

    void FixedUpdate()
    {


        if (stopWatchActive == true)
        {
            // Re-entering the trigger does not zero startTime. The count resumes unless Start,
            // ResetTimer or StopTimer has zeroed it.
            startTime += Time.deltaTime;
            string minutes = ((int) startTime / 60).ToString();
            // The int cast applies to startTime before the division. For example, 75.5 s shows as
            // 1:15.50, and 5.2 s shows as 0:5.20 because seconds are not zero-padded.
            string seconds = (startTime % 60).ToString("f2");


            timerText.text = minutes + ":" + seconds;

            timerResults.text = timerText.text;

        }
    }

}
