/*
 * A pickup trigger for the rod. While a Player-tagged object is in range, it shows a prompt and
 * sets the outline to 10. On E, if that object's PhotonView is local, it plays a sound and equips
 * "Rod".
 */
using UnityEngine;
using TMPro;
using Photon.Pun;

public class Rod : MonoBehaviour
{
    public GameObject player;
    public GameObject promptOverlay;
    public TextMeshProUGUI promptText;
    public bool isLookingAtRod = false;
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
            isLookingAtRod = true;
            outline.OutlineWidth = 10;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            promptOverlay.SetActive(false);
            isLookingAtRod = false;
            outline.OutlineWidth = 0;
        }
    }

    void Update()
    {
        if (isLookingAtRod && Input.GetKeyDown(KeyCode.E) && player.GetComponent<PhotonView>().IsMine)
        {
            equipSound.Play();
            // SwitchWeaponLocally shows weapons[2], hides the others, and broadcasts the choice.
            player.GetComponent<WeaponController>().SwitchWeaponLocally("Rod");        }
    }
}
