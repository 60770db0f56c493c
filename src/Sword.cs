/*
 * A pickup trigger for the sword. Inside the collider, a Player-tagged object gets an equip prompt
 * and an outline of 10. Pressing E with a locally owned PhotonView plays a sound and equips
 * "Sword".
 */
using UnityEngine;
using TMPro;
using Photon.Pun;

public class Sword : MonoBehaviour
{
    public GameObject player;
    public GameObject promptOverlay;
    public TextMeshProUGUI promptText;
    public bool isLookingAtSword = false;

    public AudioSource equipSound;

    public Outline outline;

    private void LateUpdate()
    {
       player = GameObject.FindGameObjectWithTag("Player");
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            promptText.text = " Press E To Equip ";
            promptOverlay.SetActive(true);
            isLookingAtSword = true;
            outline.OutlineWidth = 10;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            promptOverlay.SetActive(false);
            isLookingAtSword = false;
            outline.OutlineWidth = 0;
        }
    }

    void Update()
    {
        if (isLookingAtSword && Input.GetKeyDown(KeyCode.E) && player.GetComponent<PhotonView>().IsMine)
        {
            equipSound.Play();
            // SwitchWeaponLocally shows weapons[0], hides the rest, and tells other clients.
            player.GetComponent<WeaponController>().SwitchWeaponLocally("Sword");

        }
    }
}
