/*
 * Casts a ray 15 units along the object's forward axis every frame and reacts to hits tagged
 * Selectable. It plays a hit sound once per target, shows a prompt box, opens one of four note
 * panels by collider name, or collects an object named Key. The UI and sound objects are found by
 * tag in Awake, so they must already be in the scene when this component wakes. A key pickup
 * raises the shared KeyCount and logs a stat through TransactionManager.
 */
using System;
using UnityEngine;
using TMPro;
using Photon.Pun;
using Nethereum.Web3;

public class DetectRaycast : MonoBehaviourPun
{
    public AudioSource CollisionSound;
    public AudioSource CollectKey;
    public bool hasPlayed = false;

    public PhotonView playerPhotonView;
    public TextMeshProUGUI NFT_Text;
    public GameObject NFT_Box;

    int Maxdistance;
    [Tooltip("This is the layer(s) we want the Ray to hit")]
    public LayerMask layer;

     
    public bool NFTDetected = false;

    public void Awake()
    {
        
        NFT_Text = GameObject.FindGameObjectWithTag("NFT_Text").GetComponent<TextMeshProUGUI>();
        NFT_Box = GameObject.FindGameObjectWithTag("NFT_Box");

        CollisionSound = GameObject.FindGameObjectWithTag("RayCastCollisionSound").GetComponent<AudioSource>();
        CollectKey = GameObject.FindGameObjectWithTag("CollectSound").GetComponent<AudioSource>();

    }

    public void Start()
    {
        Maxdistance = 15;
        // A LayerMask of -1 has every bit set, so the ray can hit any layer.
        layer = -1;
        // Only the owner's copy hides the box; an avatar built later can't find it once hidden.
        if (photonView.IsMine) NFT_Box.SetActive(false);

    }

    public async void Update()
    {

        RaycastHit hit; //"Out" means our function gives us something BACK after it's resolved

        // On a miss, NFTDetected clears and the prompt box keeps its last state.
        if (Physics.Raycast(new Ray(transform.position, transform.forward), out hit, Maxdistance, layer))
        {

            if (hit.transform.CompareTag("Selectable"))
            {
                NFTDetected = true;
            }

            else if (!hit.transform.CompareTag("Selectable"))
            {
                NFTDetected = false;
                // hasPlayed is cleared only when the ray hits something that is not Selectable. A
                // plain miss keeps it set, so looking at empty space and back does not replay the
                // hit sound.
                hasPlayed = false;
            }

         

            if (NFTDetected == false)
            {
                NFT_Box.SetActive(false);

            }


        } else{
            NFTDetected = false;
        }

        if (NFTDetected == true && !CollisionSound.isPlaying && !hasPlayed)
        {
            CollisionSound.Play();
            hasPlayed = true;
        }


    
        // On a miss, hit has no collider. NFTDetected is false then, so the && stops before
        // hit.collider.name is read.
        if (NFTDetected == true && hit.collider.name == "Note1")
        {
            
            NFT_Text.text = " Press E To View ";
            NFT_Box.SetActive(true);

            if (Input.GetKeyDown(KeyCode.E)){

                // The panel stays open while the ray stays on Note1 and closes through the else
                // branch on the first frame it leaves. Note2 to Note4 follow the same pattern with
                // indices 1 to 3.
                TriggerNote.instance.noteMessages[0].SetActive(true);
                
            }

        } else{
            TriggerNote.instance.noteMessages[0].SetActive(false);
        }

        if (NFTDetected == true && hit.collider.name == "Note2")
        {
            
            NFT_Text.text = " Press E To View ";
            NFT_Box.SetActive(true);

            if (Input.GetKeyDown(KeyCode.E)){

                TriggerNote.instance.noteMessages[1].SetActive(true);
                
            }

        } else{
            TriggerNote.instance.noteMessages[1].SetActive(false);
        }

        if (NFTDetected == true && hit.collider.name == "Note3")
        {
            
            NFT_Text.text = " Press E To View ";
            NFT_Box.SetActive(true);

            if (Input.GetKeyDown(KeyCode.E)){

                TriggerNote.instance.noteMessages[2].SetActive(true);
                
            }

        } else{
            TriggerNote.instance.noteMessages[2].SetActive(false);
        }

        if (NFTDetected == true && hit.collider.name == "Note4")
        {
            
            NFT_Text.text = " Press E To View ";
            NFT_Box.SetActive(true);

            if (Input.GetKeyDown(KeyCode.E)){

                TriggerNote.instance.noteMessages[3].SetActive(true);
                

            }

        } else{
            TriggerNote.instance.noteMessages[3].SetActive(false);
        }

         if (NFTDetected == true && hit.collider.name == "Key")
        {
            
            NFT_Text.text = " Press E To Collect ";
            NFT_Box.SetActive(true);

            if (Input.GetKeyDown(KeyCode.E)){

                CollectKey.Play();
                
                // The key is disabled and deactivated before the await, so the ray cannot hit it
                // or count it again while the stat call is pending.
                hit.collider.gameObject.GetComponent<BoxCollider>().enabled = false;

                hit.collider.gameObject.SetActive(false);

                KeyCount.currentKeyCount += 1;

                NFT_Box.SetActive(false);

                try{
                // Update is async void, so this await hands control back to Unity. The destroy
                // runs once LogStat finishes, and the catch destroys the key even if LogStat
                // throws.
                await TransactionManager.instance.LogStat("collectKey");
                Destroy(hit.collider.gameObject);
                }

                catch{
                    Destroy(hit.collider.gameObject);

                }
                
            }

        } 
    }

}
