using UnityEngine;

public class TriggerNPC : MonoBehaviour
{
    public GameObject messageBubble; //sets the bubble over the NPC's head to active
    public AudioSource speech; //triggers NPC SFX when they come in contact with the player

    /// <summary>
    /// Unity raises trigger events only if one of the two colliders has a rigidbody.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player")) //player tag
        {
            messageBubble.SetActive(true); //enables the chatbubble
            // Re-entering during playback does not restart the clip.
            if(!speech.isPlaying)
            {
                speech.Play(); //We want to play the sound as long as it isn't already trying to be played.
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            messageBubble.SetActive(false); //disables the chatbubble
        }
    }
}
