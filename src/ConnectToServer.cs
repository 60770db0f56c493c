/*
 * Connects to the Photon servers with the project settings unless already connected. On reaching
 * the master server, it loads the server menu scene and sets the static connectedToMaster flag.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;
using Photon.Realtime;
using TMPro;
using UnityEngine.SceneManagement;

public class ConnectToServer : MonoBehaviourPunCallbacks
{
    public static bool connectedToMaster;
    // Start is called before the first frame update
    void Start()
    {
        if (!PhotonNetwork.IsConnected)
        {
            PhotonNetwork.ConnectUsingSettings();
        }
    }
    public override void OnConnectedToMaster()
    {
        SceneManager.LoadScene("ServerMenu");
        connectedToMaster = true;
    }
}
