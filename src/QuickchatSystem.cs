using UnityEngine;
using TMPro;
using Photon.Pun;

/// <summary>
/// Per-avatar quick chat. The owner picks a phrase with keys 1–8 or a wheel button, and an RPC
/// shows the bubble over that avatar on other clients.
/// </summary>
public class QuickchatSystem : MonoBehaviourPun
{
    //Player Camera
    public Camera Cam;

    public GameObject QuickChatWheel;
    public GameObject QuickChatBubble;
    public TextMeshPro QuickChatText;

    public bool ActivateChatBubble;
    /// <summary>
    /// Static, so every QuickchatSystem on this client shares it, remote avatars included.
    /// UIButtons reads it to show the cooldown.
    /// </summary>
    public static bool ChatCooldownActive;

    public void Awake()
    {
        // This runs in Awake because the owner's Start deactivates the wheel, and tag lookup does
        // not find inactive objects. Only the owner's copy uses the wheel.
        QuickChatWheel = GameObject.FindGameObjectWithTag("QuickChat");
    }

    private void LateUpdate()
    {
        // This is the first object tagged Player that Unity finds. It is re-queried every frame.
        Cam = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Camera>(); //find the player's camera at the end of their spawning event
    }

    public void Start()
    {
        QuickChatBubble.SetActive(false);
        ActivateChatBubble = false;
        ChatCooldownActive = false;
        if(photonView.IsMine) QuickChatWheel.SetActive(false); //the quick chat wheel needs to be out of the pause menu so it can be used properly
    }

    public void Update()
    {
        photonView.RPC("QuickChatPhrases", RpcTarget.All);

        if(ActivateChatBubble == true)
        {
            QuickChatBubble.SetActive(true);
        }
        else if(ActivateChatBubble == false)
        {
            QuickChatBubble.SetActive(false);
        }


        // Hold Q to show the wheel and release to hide it, on the owner's copy. Both are ignored
        // while paused, so the pause menu keeps control of the cursor.
        if(Input.GetKeyDown(KeyCode.Q) && PauseMenuScript.isPaused == 0 && photonView.IsMine)
        {
            QuickChatWheel.SetActive(true);
            Cam.GetComponent<MouseLook>().enabled = false; //disable mouse look while accessing quick chat wheel
            // Confined, not Locked, so the pointer can reach the wheel buttons.
            Cursor.lockState = CursorLockMode.Confined;
        }
        if(Input.GetKeyUp(KeyCode.Q) && PauseMenuScript.isPaused == 0 && photonView.IsMine)
        {
            QuickChatWheel.SetActive(false);
            Cam.GetComponent<MouseLook>().enabled = true;
            Cursor.lockState = CursorLockMode.Locked;
        }
    }

    /// <summary>
    /// Invoked 3.05 s after a phrase RPC. It ends the bubble, and on the owner's copy the cooldown.
    /// </summary>
    public void DisableChatBubble()
    {
        ActivateChatBubble = false;
        if(photonView.IsMine) ChatCooldownActive = false;
    }

    [PunRPC]
    void QuickChatPhrases()
    {
        // Only the owning client reads input. On every other client this RPC does nothing.
        if(photonView.IsMine)
        {
            //by number
            if(Input.GetKeyDown(KeyCode.Alpha1) && !ChatCooldownActive)
            {
                photonView.RPC("Chat1", RpcTarget.All);
            }
            if(Input.GetKeyDown(KeyCode.Alpha2) && !ChatCooldownActive)
            {
                photonView.RPC("Chat2", RpcTarget.All);
            }
            if(Input.GetKeyDown(KeyCode.Alpha3) && !ChatCooldownActive)
            {
                photonView.RPC("Chat3", RpcTarget.All);
            }
            if(Input.GetKeyDown(KeyCode.Alpha4) && !ChatCooldownActive)
            {
                photonView.RPC("Chat4", RpcTarget.All);
            }
            if(Input.GetKeyDown(KeyCode.Alpha5) && !ChatCooldownActive)
            {
                photonView.RPC("Chat5", RpcTarget.All);
            }
            if(Input.GetKeyDown(KeyCode.Alpha6) && !ChatCooldownActive)
            {
                photonView.RPC("Chat6", RpcTarget.All);
            }
            if(Input.GetKeyDown(KeyCode.Alpha7) && !ChatCooldownActive)
            {
                photonView.RPC("Chat7", RpcTarget.All);
            }
            if(Input.GetKeyDown(KeyCode.Alpha8) && !ChatCooldownActive)
            {
                photonView.RPC("Chat8", RpcTarget.All);
            }


            //button selection
            if(UIButtons.ChatNumber == 1 && !ChatCooldownActive)
            {
                photonView.RPC("Chat1", RpcTarget.All);
            }
            if(UIButtons.ChatNumber == 2 && !ChatCooldownActive)
            {
                photonView.RPC("Chat2", RpcTarget.All);
            }
            if(UIButtons.ChatNumber == 3 && !ChatCooldownActive)
            {
                photonView.RPC("Chat3", RpcTarget.All);
            }
            if(UIButtons.ChatNumber == 4 && !ChatCooldownActive)
            {
                photonView.RPC("Chat4", RpcTarget.All);
            }
            if(UIButtons.ChatNumber == 5 && !ChatCooldownActive)
            {
                photonView.RPC("Chat5", RpcTarget.All);
            }
            if(UIButtons.ChatNumber == 6 && !ChatCooldownActive)
            {
                photonView.RPC("Chat6", RpcTarget.All);
            }
            if(UIButtons.ChatNumber == 7 && !ChatCooldownActive)
            {
                photonView.RPC("Chat7", RpcTarget.All);
            }
            if(UIButtons.ChatNumber == 8 && !ChatCooldownActive)
            {
                photonView.RPC("Chat8", RpcTarget.All);
            }
        }

    }

    /// <summary>
    /// Chat1 to Chat8 differ only in their text. On the sender the bubble stays hidden and the
    /// cooldown starts; other clients show the bubble over this avatar.
    /// </summary>
    [PunRPC]
    void Chat1()
    {
        //Activation
        if(!photonView.IsMine) //if it's not your account
        {
            ActivateChatBubble = true;
        }
        else if (photonView.IsMine) //if it is your account only
        {   
            ActivateChatBubble = false;
            ChatCooldownActive = true;
        }

        QuickChatText.text = "HI THERE!";

        // Each client runs its own timer. Invoke uses scaled time, so pausing with timeScale 0
        // stretches it.
        Invoke("DisableChatBubble",3.05f);

        // Cleared so QuickChatPhrases does not resend the same choice on the next frame.
        UIButtons.ChatNumber = 0;
    }
    [PunRPC]
    void Chat2()
    {
        //Activation
        if(!photonView.IsMine) //if it's not your account
        {
            ActivateChatBubble = true;
        }
        else if (photonView.IsMine) //if it is your account only
        {   
            ActivateChatBubble = false;
            ChatCooldownActive = true;
        }

        QuickChatText.text = "I LOVE THIS!";

        Invoke("DisableChatBubble",3.05f);

        UIButtons.ChatNumber = 0;
    }
    [PunRPC]
    void Chat3()
    {
        //Activation
        if(!photonView.IsMine) //if it's not your account
        {
            ActivateChatBubble = true;
        }
        else if (photonView.IsMine) //if it is your account only
        {   
            ActivateChatBubble = false;
            ChatCooldownActive = true;
        }

        QuickChatText.text = "FOLLOW ME";

        Invoke("DisableChatBubble",3.05f);

        UIButtons.ChatNumber = 0;
    }
    [PunRPC]
    void Chat4()
    {
        //Activation
        if(!photonView.IsMine) //if it's not your account
        {
            ActivateChatBubble = true;
        }
        else if (photonView.IsMine) //if it is your account only
        {   
            ActivateChatBubble = false;
            ChatCooldownActive = true;
        }

        QuickChatText.text = "OKAY";

        Invoke("DisableChatBubble",3.05f);

        UIButtons.ChatNumber = 0;
    }
    [PunRPC]
    void Chat5()
    {
        //Activation
        if(!photonView.IsMine) //if it's not your account
        {
            ActivateChatBubble = true;
        }
        else if (photonView.IsMine) //if it is your account only
        {   
            ActivateChatBubble = false;
            ChatCooldownActive = true;
        }

        QuickChatText.text = "I AGREE";

        Invoke("DisableChatBubble",3.05f);
        
        UIButtons.ChatNumber = 0;
    }
    [PunRPC]
    void Chat6()
    {
        //Activation
        if(!photonView.IsMine) //if it's not your account
        {
            ActivateChatBubble = true;
        }
        else if (photonView.IsMine) //if it is your account only
        {   
            ActivateChatBubble = false;
            ChatCooldownActive = true;
        }

        QuickChatText.text = "NOT MY FAVOURITE";

        Invoke("DisableChatBubble",3.05f);
        
        UIButtons.ChatNumber = 0;
    }
    [PunRPC]
    void Chat7()
    {
        //Activation
        if(!photonView.IsMine) //if it's not your account
        {
            ActivateChatBubble = true;
        }
        else if (photonView.IsMine) //if it is your account only
        {   
            ActivateChatBubble = false;
            ChatCooldownActive = true;
        }

        QuickChatText.text = "NO THANKS";

        Invoke("DisableChatBubble",3.05f);
        
        UIButtons.ChatNumber = 0;
    }
    [PunRPC]
    void Chat8()
    {
        //Activation
        if(!photonView.IsMine) //if it's not your account
        {
            ActivateChatBubble = true;
        }
        else if (photonView.IsMine) //if it is your account only
        {   
            ActivateChatBubble = false;
            ChatCooldownActive = true;
        }

        QuickChatText.text = "I DISAGREE";

        Invoke("DisableChatBubble",3.05f);
        
        UIButtons.ChatNumber = 0;
    }


}
