using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Photon.Pun;
using TMPro;

/// <summary>
/// Tab toggles pause. isPaused is static, and QuickchatSystem reads it to block the wheel.
/// </summary>
public class PauseMenuScript : MonoBehaviour
{
    /// <summary>
    /// 0 means running and 1 means paused. No other value is set here.
    /// </summary>
    public static int isPaused;
    public AudioSource Theme;
    public AudioSource[] OceanAmbience;
    public AudioSource ButtonClick;

    public GameObject Tab;

    public Button ExitToMenu;
    public GameObject PauseCanvas;

    //Player Count
    public TextMeshProUGUI playerCount;
    public TextMeshProUGUI currentRoomName;

    //Change In-Game Text
    public TextMeshProUGUI keyCountText;

    //NFT POP UP
    public GameObject NFT_Prompt_Box;

    //Current Room Variable
    public string currentRoom;


    private Camera playerCam;

    //Settings Menu
    public GameObject settingsMenu;

    //Quick Chat
    public GameObject QuickChatHint;

    //Invite Users Tab
    public GameObject inviteUsers;

    //Controls
    public GameObject ControlsMenu;

    //General Pause Menu
    public GameObject GeneralPauseMenu;
    public Button generalSettings;

    //Quick Chat Wheel
    public GameObject QuickChatWheel;

    public void Start()
    {
        //Player camera for mouselook script
        playerCam = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Camera>();

        isPaused = 0;
        PauseCanvas.SetActive(false);
        GeneralPauseMenu.SetActive(false);
        settingsMenu.SetActive(false);
        inviteUsers.SetActive(false);
        NFT_Prompt_Box.SetActive(false);
        ControlsMenu.SetActive(false);
    }

    // Update is called once per frame
    public void Update()
    {
        keyCountText.text = KeyCount.currentKeyCount.ToString(); 

        // The else-if means one Tab press either opens or closes the menu, never both in one
        // frame.
        if (isPaused == 0 && Input.GetKeyDown(KeyCode.Tab))
            
        {
            isPaused = 1;
            GeneralPauseMenu.SetActive(true); //Default is the general menu
            
            settingsMenu.SetActive(false);
            inviteUsers.SetActive(false);


            // Update still runs at timeScale 0, so Tab keeps working. Physics and Invoke timers
            // stop.
            Time.timeScale = 0f;
            Theme.mute = true;
            foreach(AudioSource soundtrack in OceanAmbience)
            {
                soundtrack.mute = true;
            }

            // Closes the wheel in case Q is held, because QuickchatSystem ignores the Q release
            // while paused.
            QuickChatWheel.SetActive(false);
            QuickChatHint.SetActive(false);
            Cursor.lockState = CursorLockMode.Confined;

            Tab.SetActive(false);
            PauseCanvas.SetActive(true);

            playerCam.GetComponent<MouseLook>().enabled = false; //disables mouse look on tab menu screen

        }
        else if (isPaused == 1 && Input.GetKeyDown(KeyCode.Tab))
        {   
            
            GeneralPauseMenu.SetActive(false);

            settingsMenu.SetActive(false);
            inviteUsers.SetActive(false);
            ControlsMenu.SetActive(false);

            // Resuming must restore 1, or physics and chat timers stay frozen.
            Time.timeScale = 1f;
            Theme.mute = false;
            foreach(AudioSource soundtrack in OceanAmbience)
            {
                soundtrack.mute = false;
            }
            isPaused = 0;
            QuickChatHint.SetActive(true);
            Cursor.lockState = CursorLockMode.Locked;

            Tab.SetActive(true);
            PauseCanvas.SetActive(false);

            generalSettings.Select(); //Highlights the general settings tab for the next time the menu opens.

            playerCam.GetComponent<MouseLook>().enabled = true; //reenables mouse look on return
        }

        playerCount.text = PhotonNetwork.CountOfPlayersInRooms.ToString();

        // CurrentRoom is null outside a room, for example during the leave in DisconnectAndLoad.
        if (PhotonNetwork.CurrentRoom != null)
        {
            currentRoomName.text = PhotonNetwork.CurrentRoom.Name;
        }

    }

    //Button Click Functions
    public void settingsMenuClick()
    {
        // Each tab method shows one panel and hides the other three, so only one is ever visible.
        settingsMenu.SetActive(true);
        inviteUsers.SetActive(false);
        GeneralPauseMenu.SetActive(false);
        ControlsMenu.SetActive(false);

        ButtonClick.Play();
    }
    public void generalSettingsClick()
    {
        settingsMenu.SetActive(false);
        inviteUsers.SetActive(false);
        GeneralPauseMenu.SetActive(true);
        ControlsMenu.SetActive(false);

        ButtonClick.Play();
    }
    public void inviteSettingsClick()
    {
        settingsMenu.SetActive(false);
        inviteUsers.SetActive(true);
        GeneralPauseMenu.SetActive(false);
        ControlsMenu.SetActive(false);

        ButtonClick.Play();
    }

    public void ToControls()
    {
        settingsMenu.SetActive(false);
        inviteUsers.SetActive(false);
        GeneralPauseMenu.SetActive(false);
        ControlsMenu.SetActive(true);

        ButtonClick.Play();
    }


    public void returnToHub()
    {
        Application.OpenURL("https://verse.example");
    }

    //Invite Friend Button: copies the room name for the friend to enter in Join Private Room
    public void inviteUsersFunction()
    {
        GUIUtility.systemCopyBuffer = PhotonNetwork.CurrentRoom.Name;
    }

    public void DisconnectPlayer()
    {
        StartCoroutine(DisconnectAndLoad());

        ButtonClick.Play();
    }

    // Disconnect is an asynchronous call, place all your code in IEnumerator and wait for disconnect
    IEnumerator DisconnectAndLoad()
    {
        // Triggers coroutine; So unfreezes the game.
        Time.timeScale = 1f;
        // timeScale is reset first, so the menu scene does not start frozen if the game was
        // paused.
        PhotonNetwork.LeaveRoom();
        while (PhotonNetwork.InRoom)
            yield return null;

        // Once leaving the room completes, load the server menu.
        PhotonNetwork.LoadLevel("ServerMenu");
    }
 
    public void joinDiscord()
    {
        Application.OpenURL("https://discord.gg/example-verse");
    }

    public void visitTwitter()
    {
        Application.OpenURL("https://twitter.com/ExampleVerse");
    }

    public void QuitGame()
    {
        // Has no effect in the editor.
        Application.Quit();
    }
}
