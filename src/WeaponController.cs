/*
 * Shows one weapon object out of four by name and mirrors each switch to other clients by RPC.
 */
using UnityEngine;
using Photon.Pun;

public class WeaponController : MonoBehaviourPun
{
    public static WeaponController instance;
    public GameObject[] weapons;

    void Awake()
    {
        // Each Awake overwrites instance, so it points to the last WeaponController that woke.
        instance = this;
    }

    public async void SwitchWeaponLocally(string weaponType)
    {
        foreach(GameObject weapon in weapons){
            weapon.gameObject.SetActive(false);
        }
        switch (weaponType)
      {
        case "Sword":
          weapons[0].SetActive(true);
          break;
        case "Anchor":
          weapons[1].SetActive(true);
          break;
        case "Rod":
          weapons[2].SetActive(true);
          break;
        case "Mask":
          weapons[3].SetActive(true);
          break;
        // An unknown name leaves every weapon hidden.
        default:
          break;
      }

        if (photonView.IsMine)
        {
            // Remote copies run BroadcastWeaponSwitch, which calls back into this method. IsMine
            // is false there, so the switch is not sent again.
            photonView.RPC("BroadcastWeaponSwitch", RpcTarget.Others, weaponType);
            // Logged by the owner alone, so a pickup is logged once.
            await TransactionManager.instance.LogStat("pickUpWeapon");
        }
    }

    [PunRPC]
    public void BroadcastWeaponSwitch(string weaponType)
    {
        SwitchWeaponLocally(weaponType);
    }
}
