/*
 * Handles one chest that the local player can open with a key. Entering its trigger outlines the
 * chest and shows a prompt, and leaving hides both. Pressing E while inside with at least one key
 * opens the chest. Opening spends a key from the shared KeyCount, swaps the closed hatch for the
 * open one, reveals a hidden message and logs the unlock through TransactionManager.
 */
using Photon.Pun;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine;
using System;

public class Chest : MonoBehaviour
{
    public GameObject player;
    public GameObject promptOverlay;
    public TextMeshProUGUI promptText;
    public bool isLookingAtChest = false;
    public Outline outline;
    public GameObject hiddenMessage;
    public AudioSource openChest;
    public GameObject hatchClosed;
    public GameObject hatchOpen;

    void LateUpdate()
    {
        // Searched again every frame. Only the local player carries the tag, so this finds it.
        player = GameObject.FindGameObjectWithTag("Player");
    }

    private void Start()
    {
        hatchClosed.SetActive(true);
        hatchOpen.SetActive(false);
    }


    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isLookingAtChest = true;
            outline.OutlineWidth = 10f;

            // The prompt is chosen once on entry, so picking up a key while already inside does
            // not change it until the player re-enters.
            if (KeyCount.currentKeyCount < 1)
            {
                promptText.text = " Key Required! ";
                promptOverlay.SetActive(true);
            }
            else
            {
                promptText.text = " Press E To Open ";
                promptOverlay.SetActive(true);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {

        if (other.CompareTag("Player"))
        {
            promptOverlay.SetActive(false);
            isLookingAtChest = false;
            outline.OutlineWidth = 0f;
        }
    }

    private async void Update()
    {
        if (KeyCount.currentKeyCount > 0 && isLookingAtChest &&
            Input.GetKeyDown(KeyCode.E) && player.GetComponent<PhotonView>().IsMine)
        {
            openChest.Play();
            hatchClosed.SetActive(false);
            hatchOpen.SetActive(true);
            isLookingAtChest = false;
            KeyCount.currentKeyCount = KeyCount.currentKeyCount - 1;
            hiddenMessage.SetActive(true);
            // Turning off the collider stops OnTriggerEnter from offering the prompt again, so
            // each chest opens once.
            gameObject.GetComponent<BoxCollider>().enabled = false;
            promptOverlay.SetActive(false);
            outline.OutlineWidth = 0f;
            await TransactionManager.instance.LogStat("unlockChest");
        }
    }
}
