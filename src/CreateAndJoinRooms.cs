using UnityEngine;
using TMPro;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WalletConnectSharp.Core.Models;
using Nethereum.Contracts;
using Nethereum.Web3;

/// <summary>
/// Lobby menu controller. As a Photon callback target it receives OnJoinedRoom for every create or
/// join started here.
/// </summary>
public class CreateAndJoinRooms : MonoBehaviourPunCallbacks
{
    //Connection Status
    public GameObject connectionStatus;

    //NickName
    public TMP_InputField nickNameInput;
    public TextMeshProUGUI nameSetConfirmation;
    public AudioSource buttonClick;
    public Button setNameButton;

    //Players in Server & Lobby
    public TextMeshProUGUI playerCount;
    public static bool officialServerExists;

    //Create Private Room
    public TMP_InputField createRoom;
    public Button createRoomButton;

    //Join Private Room
    public TMP_InputField joinRoom;
    public Button joinRoomButton;

    //Transition to Avatar Selection
    public GameObject CharselectionScreen; //Avatar selection screen
    public GameObject MainMenu; //main hub

    //Menu Animations
    public Animator MenuAnim;
    public Animator ServerAnim;

    void Start()
    {
        nameSetConfirmation.text =""; //clear confirmation at start

        nickNameInput.characterLimit = 12; //set the character limit for name input

        // Prefills the field with any nickname already set on this client in this session.
        nickNameInput.text = PhotonNetwork.NickName; //auto-set name input to Photon Database value in settings
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.F12))
        {
            // Unlike JoinOfficalRoom, this passes no room options, and Photon fails the call if a
            // room with this name already exists.
            PhotonNetwork.CreateRoom("DRATABEX", null, null, null); //Creates the default lobby for players to spawn in
        }

        if(ConnectToServer.connectedToMaster == true)
        {
            connectionStatus.SetActive(true);
        }
        else if(ConnectToServer.connectedToMaster == false)
        {
            connectionStatus.SetActive(false);
        }

        // The buttons are re-checked every frame, so they follow the input fields without change
        // listeners.
        if(string.IsNullOrEmpty(nickNameInput.text))
        {
            setNameButton.interactable = false;
        }
        else
        {
            setNameButton.interactable = true;
        }

        //Create Button Toggle
        if(string.IsNullOrEmpty(createRoom.text))
        {
            createRoomButton.interactable = false;
        }
        else
        {
            createRoomButton.interactable = true;
        }
        //Set Inverse for Join Button
        if(string.IsNullOrEmpty(joinRoom.text))
        {
            joinRoomButton.interactable = false;
        }
        else
        {
            joinRoomButton.interactable = true;
        }

        //Player Counter
        playerCount.text = PhotonNetwork.CountOfPlayersInRooms.ToString();
    }

    //Join or Create Offical Server Room
    public void JoinOfficalRoom()
    {
        // Without a name, the nickname tag that SetNickName shows over the avatar would be empty.
        if (string.IsNullOrEmpty(PhotonNetwork.NickName))
        {
            PhotonNetwork.NickName = "Guest";
        }

        RoomOptions roomOptions = new RoomOptions();
        roomOptions.IsOpen = true;
        roomOptions.IsVisible = true;
        // Photon reads PlayerTtl in milliseconds, so 7200 keeps a disconnected player's slot for
        // 7.2 seconds.
        roomOptions.PlayerTtl = 7200;

        // The fixed name makes everyone share one official room. The first caller creates it with
        // these options; later callers just join.
        PhotonNetwork.JoinOrCreateRoom("DRATABEX", roomOptions, TypedLobby.Default);
        
        buttonClick.Play(); //play sound effect on button click
    }

    public override void OnJoinedRoom()
    {
        // Every create and join path in this class ends here.
        PhotonNetwork.LoadLevel("Main");
    }

    //Set Nickname
    public void setNickName()
    {
        // Stored in upper case, so the welcome text and the avatar tag show this form.
        PhotonNetwork.NickName = nickNameInput.text.ToUpper();
        nameSetConfirmation.text = "WELCOME " + PhotonNetwork.NickName + "!";

        buttonClick.Play();
    }

    public void singlePlayer() //creates a host room with a random one-letter name
    {
        string[] chars = {"a","b","c","d","e","f","g","h","i","k","l","m","n","o","p","q","r","s","t","u","v","w","x","y","z"};
        // The name is one of 25 letters, so two players can pick the same one, and the second
        // CreateRoom then fails.
        PhotonNetwork.CreateRoom(chars[Random.Range(0, chars.Length)], null, null, null);

        buttonClick.Play();
    }

    public void CreatePrivateRoom()
    {
        // Both create and join upper-case the name, so "abc" and "ABC" reach the same room.
        PhotonNetwork.CreateRoom(createRoom.text.ToUpper());
        //Load throughout the OnJoinedRoomMethod
        buttonClick.Play();
    }

    public void JoinPrivateRoom()
    {
        PhotonNetwork.JoinRoom(joinRoom.text.ToUpper());
        buttonClick.Play();
    }

    public void backToHub() //quits the game, transitions the player back to the app via URL unity player HOT-LINK integration
    {
        // The URL opens before Quit, since Quit ends the process. Quit has no effect in the
        // editor.
        Application.OpenURL("https://www.hub.example/");
        buttonClick.Play();
        PhotonNetwork.Disconnect();
        Application.Quit();
    }

    public void toCharSelect() //transitions between game canvases on the main menu
    {
        CharselectionScreen.SetActive(true); //enable the character selection screen
        MainMenu.SetActive(false); //disable the main menu
        buttonClick.Play(); //Click sound effect

        //Close out animators
        MenuAnim.enabled = false;
        ServerAnim.enabled = false;
    }

    public void joinDiscord() //opens discord server invite link
    {
        Application.OpenURL("https://discord.com/invite/example-invite");
    }

    public void visitTwitter() //opens the studio's twitter in a pop-up window 
    {
        Application.OpenURL("https://twitter.com/ExampleStudio");
    }
}
