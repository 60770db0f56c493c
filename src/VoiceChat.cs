/*
 * Button handlers that switch Photon Voice transmission on or off and swap which of the two
 * buttons is visible. They act only when the PhotonView of the Player-tagged object, refreshed
 * every late frame, is owned locally.
 */
using UnityEngine;
using Photon.Pun;
using Photon.Voice.PUN;
using Photon.Voice.Unity;

public class VoiceChat : MonoBehaviourPun
{
     public PhotonView player;
     public Recorder voiceChat;
     public GameObject enableVoiceButton;
     public GameObject disableVoiceButton;

    public void LateUpdate(){
        player=GameObject.FindGameObjectWithTag("Player").GetComponent<PhotonView>();
    }
    public void EnableVoice(){
        if (player.IsMine) {
            voiceChat.TransmitEnabled = true;
            enableVoiceButton.SetActive(false);
            disableVoiceButton.SetActive(true);
        }
    }

     public void DisableVoice(){
        if (player.IsMine) {
            voiceChat.TransmitEnabled = false;
            enableVoiceButton.SetActive(true);
            disableVoiceButton.SetActive(false);
        }
    }
}
