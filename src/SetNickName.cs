using UnityEngine;
using TMPro;
using Photon.Pun;

public class SetNickName : MonoBehaviourPun
{
   public TextMeshPro nicknametext;
   // Start is called before the first frame update
   void Start()
   {
        // The nickname of this object's owner.
        nicknametext.text = photonView.Owner.NickName;

    } 
}
