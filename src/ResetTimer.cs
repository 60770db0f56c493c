/*
 * A Player entering this trigger plays a sound and clears Timer's shared static state. The
 * stopwatch stops, and the next Timer trigger counts from zero.
 */
using UnityEngine;
using TMPro;

public class ResetTimer : MonoBehaviour
{
 
    public TextMeshProUGUI timerText;

    public AudioSource timerReset;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            timerReset.Play();
            Timer.PlayStartSound = false;
            Timer.stopWatchActive = false;

            Timer.startTime = 0;   
            timerText.text = "" ;
            
        }
    }
   
}
