// The host's scenes and the avatar prefab: in code, only the objects the scripts look up or are wired to,
// with the inspector's values. Each script sits on its own object named after its class; an object a
// field holds is named after the field.
using System.Reflection;
using Photon.Pun;
using Photon.Voice.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Each builder runs inside Engine.Build, through LoadScene or Instantiate, so no script wakes
    /// until the whole scene or avatar stands and every field is wired.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["Signer"] = () => Script<CreateSigner>();
        Engine.Scenes["ConnectWallet"] = ConnectWalletScene;
        Engine.Scenes["ConnectToMaster"] = () => Script<ConnectToServer>();
        Engine.Scenes["ServerMenu"] = ServerMenu;
        Engine.Scenes["Main"] = MainScene;
        Engine.Scenes["Examples"] = Examples;
        // The avatar is built by Engine.Instantiate, which sets its position and rotation after
        // this builder returns.
        Engine.Prefabs["Player"] = Player;
    }

    static GameObject Obj(string name, Vector3 position = default, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        // The parent is set first, so the position below is local to it; without a parent it is
        // the world position.
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = position;
        // An object made inactive is passed over when the build wakes the active objects, and its
        // scripts wake only once it is activated.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The object takes the type's short name, such as CreateSigner, and Host's commands address it
    /// by that name.
    /// </summary>
    static T Script<T>(Vector3 position = default) where T : Component, new() { return Obj(typeof(T).Name, position).AddComponent<T>(); }

    /// <summary>Sets a script's field (public or serialized) to a value.</summary>
    static void Wire(object script, string field, object value)
    {
        // An unknown or misspelled field makes GetField return null and SetValue throw, so a
        // renamed field stops the scene build; private fields of a base class are not found.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
    }

    /// <summary>A new object named after the field, holding a T, wired into the field.</summary>
    static T Part<T>(object script, string field, GameObject parent = null, bool active = true, string tag = "Untagged") where T : Component, new()
    {
        // The object carries the field's name, so the console reaches a wired part by that name.
        var c = Obj(field, default, parent, active, tag).AddComponent<T>();
        Wire(script, field, c);
        return c;
    }

    static GameObject Part(object script, string field, GameObject parent = null, bool active = true)
    {
        var go = Obj(field, default, parent, active);
        Wire(script, field, go);
        return go;
    }

    static T Trigger<T>(Vector3 position, float size = 3f) where T : Component, new()
    {
        var script = Script<T>(position);
        // A cube trigger with sides of length size, centred on the script's object: with the
        // default 3 it reaches 1.5 each way.
        var box = script.gameObject.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(size, size, size);
        return script;
    }

    static void ConnectWalletScene()
    {
        var connect = Script<ConnectWallet>();
        var walletConnectObject = Part(connect, "walletConnectObject");
        // The QR image sits under walletConnectObject; the check, mint and status objects start
        // hidden.
        Part<RawImage>(connect, "qrCode", walletConnectObject);
        Part(connect, "checkObject", active: false);
        Part(connect, "mintObject", active: false);
        Part(connect, "statusObject", active: false);
        Part<Button>(connect, "signerButton");
    }

    static void ServerMenu()
    {
        Script<EventSystem>();
        var rooms = Script<CreateAndJoinRooms>();
        var menu = Part(rooms, "MainMenu");
        // CharselectionScreen starts hidden; CharacterSelectionSystem below is wired to these same
        // two objects, so both scripts hold one menu and one selection screen.
        var charScreen = Part(rooms, "CharselectionScreen", active: false);
        Part(rooms, "connectionStatus", menu);
        // Three input fields and then three buttons, each on an object named after its field,
        // under the main menu.
        foreach (var field in new[] { "nickNameInput", "createRoom", "joinRoom" }) Part<TMP_InputField>(rooms, field, menu);
        foreach (var field in new[] { "setNameButton", "createRoomButton", "joinRoomButton" }) Part<Button>(rooms, field, menu);
        Part<TextMeshProUGUI>(rooms, "nameSetConfirmation", menu);
        Part<TextMeshProUGUI>(rooms, "playerCount", menu);
        Part<AudioSource>(rooms, "buttonClick");
        Part<Animator>(rooms, "MenuAnim");
        Part<Animator>(rooms, "ServerAnim");

        var chars = Script<CharacterSelectionSystem>();
        Wire(chars, "MainMenu", menu);
        Wire(chars, "CharselectionScreen", charScreen);
        Part<TextMeshProUGUI>(chars, "charconfirmationText", charScreen);
        Part<TextMeshProUGUI>(chars, "descriptionText", charScreen);
        // Twelve labels, activeTextChar_1 to activeTextChar_12, under the selection screen.
        for (int i = 1; i <= 12; i++) Part<TextMeshProUGUI>(chars, "activeTextChar_" + i, charScreen);
        Part<AudioSource>(chars, "click");

        var wallet = Script<WalletInfo>();
        // serverMenu starts shown while walletMenu and nftMenu start hidden; each address label
        // sits under the menu that holds it.
        var serverMenu = Part(wallet, "serverMenu");
        var walletMenu = Part(wallet, "walletMenu", active: false);
        Part(wallet, "nftMenu", active: false);
        Part(wallet, "walletButton");
        Part<TextMeshProUGUI>(wallet, "walletAddress", serverMenu);
        Part<TextMeshProUGUI>(wallet, "walletMenuAddress", walletMenu);
        Part<TextMeshProUGUI>(wallet, "sFuelBalance", walletMenu);
    }

    static void MainScene()
    {
        // First, so that the avatar stands before the other scripts' Start looks for it.
        var spawn = Script<SpawnPlayers>();
        // A bare inactive object named Player; being inactive it never wakes, and Host's Find,
        // which prefers active objects, picks a spawned avatar of the same name over it.
        spawn.mage = Obj("Player", active: false);
        // The spawn range is x and z from -2 to 2, at a fixed y of 1.
        spawn.minX = -2; spawn.maxX = 2; spawn.minY = 1; spawn.maxY = 1; spawn.minZ = -2; spawn.maxZ = 2;
        Script<TransactionManager>();
        Script<EventSystem>();
        Script<KeyCount>();

        // The ground (top at y 0), the water pool (surface at y -1, bottom at -5.5) and the tagged objects.
        Obj("Floor", new Vector3(0, -0.5f, 50)).AddComponent<BoxCollider>().size = new Vector3(200, 1, 300);
        // Centred at y -6 and 1 thick, the pool bottom has its top at -5.5; at x 140 to 160 it
        // lies beyond the floor's edge at x 100, so nothing covers the pool.
        Obj("PoolBottom", new Vector3(150, -6, 0)).AddComponent<BoxCollider>().size = new Vector3(20, 1, 20);
        // Water has no collider, only its tag and position.
        Obj("Water", new Vector3(150, -1, 0), tag: "Water");
        // Neither the sound objects below nor the NFT objects are wired into a field; each has a
        // tag of its own.
        Obj("Underwater", tag: "Underwater").AddComponent<AudioSource>();
        Obj("Jump", tag: "Jump").AddComponent<AudioSource>();
        Obj("RayCastCollisionSound", tag: "RayCastCollisionSound").AddComponent<AudioSource>();
        Obj("CollectSound", tag: "CollectSound").AddComponent<AudioSource>();
        var nftBox = Obj("NFT_Box", tag: "NFT_Box");
        var nftText = Obj("NFT_Text", tag: "NFT_Text").AddComponent<TextMeshProUGUI>();
        var volume = Obj("MainCamera", tag: "MainCamera").AddComponent<PostProcessVolume>();
        volume.profile.settings.Add(new Bloom());
        volume.profile.settings.Add(new AmbientOcclusion());

        // Eight keys in a row at z 30, off until GameManager picks six; four notes in a row at z -30.
        var keys = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            // The keys stand at x = -14 + 4i, from -14 to 14 and 1.5 up, each with a default box
            // collider and the Selectable tag.
            keys[i] = Obj("Key", new Vector3(-14 + 4 * i, 1.5f, 30), active: false, tag: "Selectable");
            keys[i].AddComponent<BoxCollider>();
        }
        Script<GameManager>().keys = keys;
        var notes = Script<TriggerNote>();
        notes.noteMessages = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Notes stand at x -6, -2, 2 and 6; NoteN's message is NoteMessageN, at index N-1 of
            // noteMessages, an object with no tag or collider.
            Obj("Note" + (i + 1), new Vector3(-6 + 4 * i, 1.5f, -30), tag: "Selectable").AddComponent<BoxCollider>();
            notes.noteMessages[i] = Obj("NoteMessage" + (i + 1));
        }

        // One hidden overlay and its text child serve the chest and all four weapons.
        var promptOverlay = Obj("promptOverlay", active: false);
        var promptText = Obj("promptText", parent: promptOverlay).AddComponent<TextMeshProUGUI>();
        // At x 20 with the default size, the chest's trigger covers x 18.5 to 21.5.
        var chest = Trigger<Chest>(new Vector3(20, 1, 0));
        chest.outline = chest.gameObject.AddComponent<Outline>();
        Wire(chest, "promptOverlay", promptOverlay);
        Wire(chest, "promptText", promptText);
        // Both hatch objects are children of the chest, and both start active.
        Part(chest, "hatchClosed", chest.gameObject);
        Part(chest, "hatchOpen", chest.gameObject);
        Part(chest, "hiddenMessage", active: false);
        Part<AudioSource>(chest, "openChest");

        var equipSound = Obj("equipSound").AddComponent<AudioSource>();
        // The weapons are held as MonoBehaviour, so their fields are set through Wire; they stand
        // 10 apart along z at x 30, in the order Sword, Anchor, Rod, Mask that Player's weapons
        // array also keeps.
        var weapons = new MonoBehaviour[] { Trigger<Sword>(new Vector3(30, 1, 0)), Trigger<Anchor>(new Vector3(30, 1, 10)), Trigger<Rod>(new Vector3(30, 1, 20)), Trigger<Mask>(new Vector3(30, 1, 30)) };
        foreach (var weapon in weapons)
        {
            // Each weapon's Outline sits on the weapon's own object, while equipSound is one
            // source shared by all four.
            Wire(weapon, "outline", weapon.gameObject.AddComponent<Outline>());
            Wire(weapon, "promptOverlay", promptOverlay);
            Wire(weapon, "promptText", promptText);
            Wire(weapon, "equipSound", equipSound);
        }

        var timer = Trigger<Timer>(new Vector3(-30, 1, 0));
        var timerText = Part<TextMeshProUGUI>(timer, "timerText");
        // TimerResults, an object, holds the timerResults text, and StopTimer is given the same
        // object.
        var results = Part(timer, "TimerResults");
        Part<TextMeshPro>(timer, "timerResults", results);
        Part<AudioSource>(timer, "StartTimer");
        // The stop trigger stands 20 ahead of the start on z, and the reset trigger 20 behind it.
        var stop = Trigger<StopTimer>(new Vector3(-30, 1, 20));
        stop.TimerResults = results;
        Part<AudioSource>(stop, "finishSound");
        var reset = Trigger<ResetTimer>(new Vector3(-30, 1, -20));
        // ResetTimer and Timer share the one timerText label.
        reset.timerText = timerText;
        Part<AudioSource>(reset, "timerReset");

        var fall = Trigger<RespawnOutOfBounds>(new Vector3(0, -60, 0));
        // Resized to 1000 by 20 by 1000 at y -60, the fall trigger covers y -70 to -50, all of it
        // below the pool bottom.
        fall.GetComponent<BoxCollider>().size = new Vector3(1000, 20, 1000);
        Part<AudioSource>(fall, "Respawn");
        var whoopsies = Script<RespawnCounter>();
        Part<TextMeshProUGUI>(whoopsies, "respawnCountText");
        Part<TextMeshPro>(whoopsies, "finalWhoopsieCount");

        var stats = Script<Statistics>();
        foreach (var field in new[] { "keysText", "chestsText", "playersText", "itemsText" }) Part<TextMeshPro>(stats, field);

        var low = Script<LowGraphics1>();
        var high = Script<HighGraphics>();
        Part<TextMeshProUGUI>(low, "Low_active");
        Part<TextMeshProUGUI>(low, "High_active");
        Part<AudioSource>(low, "Click");
        Part(low, "Birds");
        // HighGraphics gets the very four parts made for LowGraphics1; GetField without flags
        // finds only public fields, so these four must stay public on LowGraphics1, while Wire can
        // reach HighGraphics' fields at any access level.
        foreach (var field in new[] { "Low_active", "High_active", "Click", "Birds" }) Wire(high, field, low.GetType().GetField(field).GetValue(low));

        var pause = Script<PauseMenuScript>();
        // Kept so that ChangeVolume below is given the same Theme source as the pause menu.
        var theme = Part<AudioSource>(pause, "Theme");
        // Two ambience sources, each on its own object, are assigned directly as an array.
        pause.OceanAmbience = new[] { Obj("OceanAmbience1").AddComponent<AudioSource>(), Obj("OceanAmbience2").AddComponent<AudioSource>() };
        Part<AudioSource>(pause, "ButtonClick");
        Part(pause, "Tab");
        var canvas = Part(pause, "PauseCanvas");
        Part<Button>(pause, "ExitToMenu", canvas);
        Part<TextMeshProUGUI>(pause, "playerCount");
        Part<TextMeshProUGUI>(pause, "currentRoomName");
        Part<TextMeshProUGUI>(pause, "keyCountText");
        Part(pause, "NFT_Prompt_Box");
        // The four sub-menus sit under the pause canvas, together with the exit and
        // generalSettings buttons.
        foreach (var field in new[] { "GeneralPauseMenu", "settingsMenu", "inviteUsers", "ControlsMenu" }) Part(pause, field, canvas);
        Part<Button>(pause, "generalSettings", canvas);
        Part(pause, "QuickChatHint");
        // Made with Obj, not Part, because it needs the QuickChat tag; it is assigned directly and
        // also parents UIButtons' parts below.
        var wheel = Obj("QuickChatWheel", tag: "QuickChat");
        pause.QuickChatWheel = wheel;
        Script<BackToMenu>();

        var volumeChange = Script<ChangeVolume>();
        volumeChange.MainTheme = theme;
        // pause.settingsMenu was filled by the loop above, so both sliders sit under that
        // sub-menu; if these ran before it, the parent would be null and the sliders would stand
        // at the root.
        Part<Slider>(volumeChange, "volumeSlider", pause.settingsMenu);
        Part<Slider>(Script<MouseSensChange>(), "sens", pause.settingsMenu);

        var buttons = Script<UIButtons>();
        for (int i = 1; i <= 8; i++) Part<Button>(buttons, "Button" + i, wheel);
        Part<TextMeshProUGUI>(buttons, "ChatStatusText", wheel);
        Part<AudioSource>(buttons, "click");

        var activity = Script<DisplayPlayerActivity>();
        var banner = Part(activity, "activityBanner");
        Part<TextMeshProUGUI>(activity, "activityText", banner);

        var voice = Script<VoiceChat>();
        Part<Recorder>(voice, "voiceChat");
        Part(voice, "enableVoiceButton");
        // The enable button starts shown and the disable button hidden.
        Part(voice, "disableVoiceButton", active: false);

        var art = Trigger<NFTColliderScript>(new Vector3(0, 1, -60));
        // The art trigger is given the tagged NFT_Text and NFT_Box made above.
        art.NFT_Text = nftText;
        art.NFT_Box = nftBox;
        Part<AudioSource>(art, "popUpSound");
        var npc = Trigger<TriggerNPC>(new Vector3(-60, 1, 0));
        Part(npc, "messageBubble", active: false);
        Part<AudioSource>(npc, "speech");

        // Four scripts on their own objects at fixed positions, with nothing wired.
        Script<BillboardScript>(new Vector3(0, 5, 60));
        Script<PlayerIcon>(new Vector3(0, 50, 0));
        Script<Rotate>(new Vector3(10, 5, 60));
        Script<RotateAlternative>(new Vector3(-10, 5, 60));
    }

    static void Examples()
    {
        Script<ERC20Examples>();
        Script<ERC1155Examples>();
        var sample = Script<DropdownSample>();
        Part<TextMeshProUGUI>(sample, "text");
        Part<TMP_Dropdown>(sample, "dropdownWithoutPlaceholder");
        // The placeholder dropdown starts at value -1, while the other keeps its default.
        Part<TMP_Dropdown>(sample, "dropdownWithPlaceholder").value = -1;
    }

    /// <summary>The avatar: body, name tag, chat bubble, the four weapons and the camera.</summary>
    static GameObject Player()
    {
        var player = Obj("Player", tag: "Player");
        player.AddComponent<CharacterController>();
        var view = player.AddComponent<PhotonView>();
        var controller = player.AddComponent<Controller>();
        controller.controllable = true;
        controller.anim = player.AddComponent<Animator>();
        // Part wires NickNameText and returns the label; the assignment stores the same value,
        // which SetNickName is then also given.
        controller.NickNameText = Part<TextMeshPro>(controller, "NickNameText", player);
        // The name tag sits 1.5 above the avatar's origin, and the chat bubble below goes higher,
        // at 2.5.
        controller.NickNameText.transform.localPosition = new Vector3(0, 1.5f, 0);
        player.AddComponent<SetNickName>().nicknametext = controller.NickNameText;
        var weapons = player.AddComponent<WeaponController>();
        weapons.weapons = new[] { Obj("SwordWeapon", parent: player, active: false), Obj("AnchorWeapon", parent: player, active: false), Obj("RodWeapon", parent: player, active: false), Obj("MaskWeapon", parent: player, active: false) };
        player.AddComponent<WaterEffect>();
        var chat = player.AddComponent<QuickchatSystem>();
        var bubble = Part(chat, "QuickChatBubble", player);
        bubble.transform.localPosition = new Vector3(0, 2.5f, 0);
        Part<TextMeshPro>(chat, "QuickChatText", bubble);

        // The camera is a child 0.5 above the origin; MouseLook and DetectRaycast share the
        // avatar's PhotonView.
        var camera = Obj("PlayerCamera", new Vector3(0, 0.5f, 0), player);
        camera.AddComponent<Camera>();
        var look = camera.AddComponent<MouseLook>();
        look.cameraView = view;
        look.cam = camera;
        look.playerBody = player.transform;
        camera.AddComponent<CameraZoom>();
        camera.AddComponent<DetectRaycast>().playerPhotonView = view;
        return player;
    }
}
