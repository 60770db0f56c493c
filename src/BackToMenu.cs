using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

public class BackToMenu : MonoBehaviour
{
    public void DisconnectPlayer()
    {
        StartCoroutine(DisconnectAndLoad());
    }

    // Disconnect is an asynchronous call, place all your code in IEnumerator and wait for disconnect
    IEnumerator DisconnectAndLoad()
    {
        // Triggers coroutine; So unfreezes the game.
        Time.timeScale = 1f;
        PhotonNetwork.LeaveRoom();
        // InRoom turns false only after Photon processes the leave. Waiting here keeps LoadLevel
        // from running while still in the room.
        while (PhotonNetwork.InRoom)
            yield return null;

        // Once leaving the room completes, load the server menu.
        PhotonNetwork.LoadLevel("ServerMenu");
    }
}
