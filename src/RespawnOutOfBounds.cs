using UnityEngine;

/// <summary>
/// Trigger volume that moves the player to a fixed point for as long as they stay inside it.
/// </summary>
public class RespawnOutOfBounds : MonoBehaviour
{
    //Player Transform
    private Transform playerTransform;

    //Respawn SFX
    public AudioSource Respawn;

    public bool playerRequiresRespawn; //this will determine how long we keep on respawning!

    void Start()
    {
        // Cached once. If no object tagged Player exists at Start, this throws.
        playerTransform = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>(); //find the player's transform
    }

    private void FixedUpdate()
    {
        if(playerRequiresRespawn)
        {
            // Repeats every physics step until OnTriggerExit clears the flag, and the sound
            // restarts each step.
            playerTransform.position = new Vector3(41.15f, 14.32f, 144.9f);
            Respawn.Play();
        }
    }

    private void OnTriggerEnter(Collider other) //when the player enters the trigger zone
    {
        if(other.CompareTag("Player"))
        {
            playerRequiresRespawn = true;
            // Counted once per entry, not once per teleport.
            RespawnCounter.respawnCount += 1;
        }
        
    }
    private void OnTriggerExit(Collider other) //stop respawning after the player has exited the trigger zone
    {
        if(other.CompareTag("Player"))
        {
            playerRequiresRespawn = false;
        }
    }
}
