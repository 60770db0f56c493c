/*
 * Runs menu-level scripts through Session.Run and checks the printed shows and get values. The
 * scripts start from Session.Menu, Session.World or a bare load. They cover connecting, setting a
 * nickname, joining the official, private and single-player rooms, failure warnings, character
 * selection, outside links and quitting, and the dropdown sample. The Styling presets and the
 * chain list are read directly, without a session. Splitting the log at "scene " leaves [0] as the
 * text before the first show. Session.All and Session.Got pick get values out of the output by
 * member name.
 */
using System.Linq;
using Xunit;

public class MenuTests
{
    [Fact]
    public void ConnectsOnceAndShowsStatus()
    {
        var output = Session.Run(Session.Menu + "show\nload ConnectToMaster\nwait 0.2\nshow\n");
        // views[1] is the ServerMenu show and views[2] the show after loading ConnectToMaster.
        var views = output.Split("scene ");
        Assert.StartsWith("ServerMenu", views[1]);
        Assert.Contains("connectionStatus", views[1]);
        Assert.StartsWith("ConnectToMaster", views[2]);
    }

    [Fact]
    public void NicknameIsUpperCasedAndWelcomed()
    {
        // The button is read before any name is typed and again after setting it. Only ADA
        // LOVELACE is expected, the first 12 of the 14 typed characters, upper-cased.
        var output = Session.Run(Session.Menu + "get setNameButton Button.interactable\nset nickNameInput ada lovelace x\nclick CreateAndJoinRooms setNickName\nwait 0.1\nget setNameButton Button.interactable\nget PhotonNetwork.NickName\nshow\n");
        Assert.Contains("Button.interactable = False", output);
        Assert.Contains("Button.interactable = True", output);
        Assert.Contains("PhotonNetwork.NickName = ADA LOVELACE", output);
        Assert.Contains("nameSetConfirmation (0.00, 0.00, 0.00) \"WELCOME ADA LOVELACE!\"", output);
    }

    [Fact]
    public void OfficialRoomAsGuest()
    {
        var output = Session.Run(Session.World + "show\nget PhotonNetwork.NickName\n");
        Assert.Contains("scene Main", output);
        Assert.Contains("currentRoomName (0.00, 0.00, 0.00) \"DRATABEX\"", output);
        Assert.Contains("playerCount (0.00, 0.00, 0.00) \"1\"", output);
        // No nickname was set in Session.World, so the name falls back to Guest.
        Assert.Equal("Guest", Session.Got(output, "PhotonNetwork.NickName"));
    }

    [Fact]
    public void PrivateRoomsSinglePlayerAndDefaultRoom()
    {
        // Typing abc enables createRoomButton. The room is created and read, BOB joins, and the
        // own player leaves. The room is then joined again by name, left, entered as single
        // player, and left. F12 is pressed last.
        var output = Session.Run(Session.Menu + "get createRoomButton Button.interactable\nset createRoom abc\nwait 0.1\nget createRoomButton Button.interactable\n"
            + "click CreateAndJoinRooms CreatePrivateRoom\nwait 0.2\nget currentRoomName TextMeshProUGUI.text\njoin BOB\nclick BackToMenu DisconnectPlayer\nwait 0.2\nshow\n"
            + "set joinRoom abc\nwait 0.1\nclick CreateAndJoinRooms JoinPrivateRoom\nwait 0.2\nget currentRoomName TextMeshProUGUI.text\nclick BackToMenu DisconnectPlayer\nwait 0.2\n"
            + "click CreateAndJoinRooms singlePlayer\nwait 0.2\nget currentRoomName TextMeshProUGUI.text\nclick BackToMenu DisconnectPlayer\nwait 0.2\n"
            + "key F12\nwait 0.2\nshow\n");
        // Session.All gives every get of that member in order: before and after typing abc.
        Assert.Equal(new[] { "False", "True" }, Session.All(output, "Button.interactable"));
        var rooms = Session.All(output, "TextMeshProUGUI.text");
        // Both private joins must read ABC, upper-cased from the typed abc. The single-player room
        // is one lower-case letter.
        Assert.Equal(new[] { "ABC", "ABC" }, rooms.Take(2));
        Assert.Matches("^[a-z]$", rooms[2]);
        // [1] is the show right after leaving the room BOB joined, and it must list playerCount 1.
        // [2] follows F12 and must name DRATABEX.
        Assert.Contains("playerCount (0.00, 0.00, 0.00) \"1\"", output.Split("scene ")[1]);
        Assert.Contains("currentRoomName (0.00, 0.00, 0.00) \"DRATABEX\"", output.Split("scene ")[2]);
    }

    [Fact]
    public void FailedCreateOrJoinStaysInMenu()
    {
        // BOB stays behind in the official room, so creating dratabex collides with it and joining
        // nowhere finds no room. Both warnings must appear, and the last show must still be
        // ServerMenu.
        var output = Session.Run(Session.World + "join BOB\nclick BackToMenu DisconnectPlayer\nwait 0.2\nset createRoom dratabex\nclick CreateAndJoinRooms CreatePrivateRoom\n"
            + "set joinRoom nowhere\nclick CreateAndJoinRooms JoinPrivateRoom\nwait 0.5\nshow\n");
        Assert.Contains("Warning: CreateRoom failed: A game with the specified id already exist.", output);
        Assert.Contains("Warning: JoinRoom failed: Game does not exist", output);
        Assert.StartsWith("ServerMenu", output.Split("scene ").Last());
    }

    [Fact]
    public void ChosenCharacterCarriesIntoMain()
    {
        // Opens character selection, picks Char5 and goes back, then joins. views are [1] the
        // selection screen, [2] after the pick, [3] back on the main menu, [4] in Main.
        var output = Session.Run(Session.Menu + "click CreateAndJoinRooms toCharSelect\nwait 0.1\nshow\nclick CharacterSelectionSystem Char5\n"
            + "get activeTextChar_5 TextMeshProUGUI.text\nwait 0.1\nshow\nclick CharacterSelectionSystem backToMenu\nwait 0.1\nshow\n"
            + "click CreateAndJoinRooms JoinOfficalRoom\nwait 0.2\nshow\nget CharacterSelectionSystem.CharacterNumber\n");
        var views = output.Split("scene ");
        Assert.Contains("CharselectionScreen", views[1]);
        Assert.DoesNotContain("MainMenu", views[1]);
        Assert.Equal("active", Session.Got(output, "TextMeshProUGUI.text"));
        Assert.Contains("charconfirmationText (0.00, 0.00, 0.00) \"DPLANE : ACTIVE\"", views[2]);
        Assert.Contains("descriptionText (0.00, 0.00, 0.00) \"Dplane is just an average bean.", views[2]);
        // After picking 5, Char_1's active label must be empty.
        Assert.Contains("activeTextChar_1 (0.00, 0.00, 0.00) \"\"", views[2]);
        Assert.Contains("MainMenu", views[3]);
        Assert.DoesNotContain("CharselectionScreen", views[3]);
        Assert.Contains("\nPlayer (", views[4]);
        // The chosen number still reads 5 after joining the world.
        Assert.Equal("5", Session.Got(output, "CharacterSelectionSystem.CharacterNumber"));
    }

    [Fact]
    public void MenuLinksAndBackToHubQuits()
    {
        var output = Session.Run(Session.Menu + "click CreateAndJoinRooms joinDiscord\nclick CreateAndJoinRooms visitTwitter\nclick CreateAndJoinRooms backToHub\nshow\n");
        Assert.Contains("open https://discord.com/invite/example-invite", output);
        Assert.Contains("open https://twitter.com/ExampleStudio", output);
        // The \r characters are removed, and the log must end with the hub link followed by quit.
        // So the show after backToHub never printed.
        Assert.EndsWith("open https://www.hub.example/\nquit\n", output.Replace("\r", ""));
        // Read directly after the run: going back to the hub must also leave Photon disconnected.
        Assert.False(Photon.Pun.PhotonNetwork.IsConnected);
    }

    [Fact]
    public void DropdownSampleNeedsASelection()
    {
        // The first click has nothing selected. After setting the two dropdowns to 1 and 2, the
        // text must list both values.
        var output = Session.Run("load Examples\nwait 0.1\nclick DropdownSample OnButtonClick\nget text TextMeshProUGUI.text\n"
            + "set dropdownWithoutPlaceholder 1\nset dropdownWithPlaceholder 2\nclick DropdownSample OnButtonClick\nget text TextMeshProUGUI.text\n");
        Assert.Contains("TextMeshProUGUI.text = Error: Please make a selection", output);
        Assert.Contains("TextMeshProUGUI.text = Selected values:\n1 - 2", output.Replace("\r", ""));
    }

    [Fact]
    public void StylesAreFreshCopiesOfTheSkin()
    {
        // Each Styling property must hand out a new GUIStyle with its own size, style and color,
        // whatever GUI.skin holds.
        var header = Styling.StandardHeaderStyle;
        Assert.Equal((16, UnityEngine.FontStyle.Bold), (header.fontSize, header.fontStyle));
        Assert.Equal((14, UnityEngine.FontStyle.Bold), (Styling.LabelHeaderStyle.fontSize, Styling.LabelHeaderStyle.fontStyle));
        Assert.Equal(12, Styling.LabelTextStyle.fontSize);
        Assert.Equal(UnityEngine.Color.white, Styling.LabelTextStyle.normal.textColor);
        Assert.Equal((110f, 30f), (Styling.miniButtonStyle.fixedWidth, Styling.miniButtonStyle.fixedHeight));

        // Changing the returned copy's color and size must reach neither the next read nor
        // GUI.skin.label. This relies on GUIStyle's copy constructor copying normal as well.
        var label = Styling.LabelHeaderStyle;
        label.normal.textColor = UnityEngine.Color.red;
        label.fontSize = 40;
        Assert.NotSame(label, Styling.LabelHeaderStyle);
        Assert.Equal(UnityEngine.Color.white, Styling.LabelHeaderStyle.normal.textColor);
        Assert.NotEqual(UnityEngine.Color.red, UnityEngine.GUI.skin.label.normal.textColor);
        Assert.NotEqual(40, UnityEngine.GUI.skin.label.fontSize);
    }

    [Fact]
    public void ChainListHoldsTheEightChainsAndTheSetting()
    {
        // Eight entries, each keyed by its own name and each using sFUEL as symbol.
        var chains = ChainInfoManager.ChainDictionary;
        Assert.Equal(8, chains.Count);
        Assert.All(chains, c => Assert.Equal(c.Key, c.Value.name));
        Assert.All(chains.Values, c => Assert.Equal("sFUEL", c.chainSymbol));
        var calypso = chains["SKALE Calypso Testnet"];
        Assert.Equal(("974399131", "https://testnet.skalenodes.com/v1/giant-half-dual-testnet"), (calypso.chainID, calypso.chainRPC));
        // The ChainData resource is read from Resources/ChainData.json. Its id must equal the
        // Calypso entry's, while its RPC is the loopback address on port 8545.
        var setting = UnityEngine.Resources.Load<ChainData>("ChainData");
        Assert.Equal(calypso.chainID, setting.chainID);
        Assert.Equal("http://127.0.0.1:8545", setting.chainRPC);
    }
}
