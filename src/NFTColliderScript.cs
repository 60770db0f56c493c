/*
 * Shows an artwork info box with a sound when the player enters this trigger. While the player
 * stays inside, pressing E opens the artwork's web page.
 */
using Photon.Pun;
using TMPro;
using UnityEngine;
public class NFTColliderScript : MonoBehaviour
{
    public TextMeshProUGUI NFT_Text;
    public GameObject NFT_Box;
    public AudioSource popUpSound;
    public bool Touching;

    void OnTriggerEnter(Collider other)
    { 
        if (other.CompareTag("Player"))
        { 
            NFT_Text.text = " Alchemy Potion - Animated | 02 \n \n artist: Nimbus7 \n \n Press E To View ";
            NFT_Box.SetActive(true);
            Touching = true;

            if(!popUpSound.isPlaying)
            {
                popUpSound.Play();
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Exit does not check the tag, so any collider leaving the trigger hides the box and ends
        // the E shortcut.
        NFT_Box.SetActive(false);
        NFT_Text.text = "";
        Touching = false;
    }

    private void Update()
    {
        if(Touching == true && Input.GetKeyDown(KeyCode.E))
        {
            Application.OpenURL("https://www.enter.art/artist/nimbus7/nfts/alchemy-potion-animated-02");
        }
    }
}
