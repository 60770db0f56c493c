using UnityEngine;
using TMPro;
using Photon.Pun;

public class SetNickName : MonoBehaviourPun
{
   public TextMeshPro nicknametext;
   // Start is called before the first frame update
   void Start()
   {
        // PhotonNetwork.NickName is this client's own nickname, not the nickname of this object's
        // owner.
        nicknametext.text = PhotonNetwork.NickName;

    } 
}
