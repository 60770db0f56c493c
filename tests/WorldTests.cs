/*
 * Exercises the world scene through scripted sessions. Each test builds a command script: goto,
 * axes, keys and clicks move the avatar, join and leave manage BOB, get reads members and show
 * lists objects. The script runs through Session.Run, and the test checks the log. The helpers
 * split the log at each line that starts with "scene ", count the active objects a show lists by
 * name, and parse printed numbers and vectors with the invariant culture. Constants such as Pause,
 * Wheel and Fov are script fragments that tests concatenate, so their order in a script is the
 * order of input.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The world (scene Main), driven through the start's console.</summary>
public class WorldTests
{
    /// <summary>In the official room, with BOB's avatar built before the own one (he was there first).</summary>
    const string BobFirst = Session.Menu + "click CreateAndJoinRooms JoinOfficalRoom\nwait 0.02\njoin BOB\nwait 0.2\n";
    /// <summary>
    /// Tab followed by a short wait. Tests use it once to pause and a second time to resume.
    /// </summary>
    const string Pause = "key Tab\nwait 0.1\n";
    /// <summary>
    /// Goes back into the official room after a disconnect has left the player on ServerMenu.
    /// </summary>
    const string Rejoin = "click CreateAndJoinRooms JoinOfficalRoom\nwait 0.2\n";
    const string Fov = "get PlayerCamera Camera.fieldOfView\n";
    const string ChatStatus = "get ChatStatusText TextMeshProUGUI.text\n";
    /// <summary>
    /// Q is held rather than tapped, so the quick-chat wheel stays open for the commands that
    /// follow.
    /// </summary>
    const string Wheel = "hold Q\nwait 0.1\n";

    /// <summary>
    /// Every script here starts from Session.World, already inside the official room.
    /// </summary>
    static string World(string script) { return Session.Run(Session.World + script); }

    /// <summary>The output split at each show: [1] is the first show and what follows it.</summary>
    static string[] Shows(string output) { return Regex.Split(output, "(?m)^scene "); }

    /// <summary>How many active objects of that name a show lists.</summary>
    static int Count(string show, string name) { return Regex.Matches(show, "(?m)^" + name + " \\(").Count; }
    static bool Shown(string show, string name) { return Count(show, name) > 0; }

    /// <summary>
    /// PanelsShown checks only these four names and returns the ones found, in this order.
    /// </summary>
    static readonly string[] Panels = { "GeneralPauseMenu", "settingsMenu", "inviteUsers", "ControlsMenu" };

    /// <summary>The pause menu's panels that a show lists.</summary>
    static string[] PanelsShown(string show) { return Panels.Where(panel => Shown(show, panel)).ToArray(); }

    /// <summary>
    /// Reads every get of a member as floats. InvariantCulture keeps the dot as the decimal
    /// separator whatever the machine's locale.
    /// </summary>
    static float[] Numbers(string output, string member) { return Session.All(output, member).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray(); }

    /// <summary>The numbers of a printed vector "(x, y, z)".</summary>
    static float[] Vector(string printed) { return printed.Trim('(', ')').Split(", ").Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray(); }

    [Fact]
    public void AxesWalkTheOwnAvatarOnlyAndTagsShowOthersNames()
    {
        // With BOB already built, the own avatar is placed at 5 1 7 facing 0 and pushed forward
        // for 0.5 s. BOB then leaves between two reads of a nickname tag's renderer.
        var output = Session.Run(BobFirst + "goto 5 1 7 0\naxis Vertical 1\nwait 0.5\naxis Vertical 0\nshow\n"
            + "get NickNameText TextMeshPro.renderer.enabled\nleave BOB\nwait 0.1\nget NickNameText TextMeshPro.renderer.enabled\n");
        var show = Shows(output)[1];
        Assert.Contains("Player (5.00, 1.00, 9.50)", show); // walked 0.5 s at 5 along its facing
        Assert.Contains("Player (0.00, 1.00, 0.00)", show); // BOB's avatar: not moved by local input
        Assert.Contains("NickNameText (0.00, 2.50, 0.00) \"BOB\"", show);
        Assert.Contains("PlayerIcon (5.00, 50.00, 9.50)", show); // BOB's avatar, built first, lost the Player tag
        Assert.Equal(new[] { "True", "False" }, Session.All(output, "TextMeshPro.renderer.enabled")); // BOB's tag shows, the own is hidden
    }

    [Fact]
    public void Sprint_IsTenWhileShiftIsHeldAndFiveAfterRelease()
    {
        // Shift is held for the first half-second and released for the second, and
        // Controller.speed is read at the end of each half.
        var output = World("goto 0 1 0 0\nhold LeftShift\naxis Vertical 1\nwait 0.5\nget Player Controller.speed\nrelease LeftShift\nwait 0.5\naxis Vertical 0\n"
            + "get Player Controller.speed\nget Player Transform.position\n");
        Assert.Equal(new[] { "10", "5" }, Session.All(output, "Controller.speed"));
        Assert.Equal("(0.00, 1.00, 7.50)", Session.All(output, "Transform.position").Single()); // 0.5 s at 10, 0.5 s at 5
    }

    [Fact]
    public void Jump_PlaysTheSoundAndGravityBringsTheAvatarDown()
    {
        // Dropped from y 5, the avatar lands at 1 within a second. Space then jumps: 0.2 s later
        // it must be above 1.5 with isJumping on, and a second later back at 1 with isJumping off.
        var output = World("goto 0 5 0 0\nwait 1\nget Player Transform.position\nkey Space\nwait 0.2\nshow\nget Player Animator.bools\nwait 1\nget Player Transform.position\nget Player Animator.bools\n");
        var shows = Shows(output);
        Assert.Equal(new[] { "(0.00, 1.00, 0.00)", "(0.00, 1.00, 0.00)" }, Session.All(output, "Transform.position")); // fell from 5, landed again
        Assert.Contains("Jump (0.00, 0.00, 0.00) playing", shows[1]);
        // The first Player line of that show is parsed as a vector, and its y is checked.
        Assert.True(Vector(Regex.Match(shows[1], "^Player (\\(.*\\))", RegexOptions.Multiline).Groups[1].Value)[1] > 1.5f);
        Assert.Contains("[isJumping, True]", Session.All(output, "Animator.bools")[0]);
        Assert.Contains("[isJumping, False]", Session.All(output, "Animator.bools")[1]);
    }

    [Fact]
    public void MouseTurnsBodyAndPitchesCameraAtTheSliderSensitivity()
    {
        // The sensitivity is static, so it is set before the run, and the script sets it back to
        // 0.5 through the slider at the end.
        MouseLook.MouseSensetivity = 0.5f;
        var output = World("goto 0 1 0 0\naxis Mouse X 10\naxis Mouse Y 4\nwait 0.04\naxis Mouse X 0\naxis Mouse Y 0\nget PlayerCamera Transform.eulerAngles\n"
            + "set sens 1\nclick MouseSensChange changeSens\naxis Mouse X 10\nwait 0.02\naxis Mouse X 0\nget PlayerCamera Transform.eulerAngles\n"
            + "join BOB\nwait 0.1\nshow\nset sens 0.5\nclick MouseSensChange changeSens\n");
        // 2 frames at 0.5: pitch -4, yaw 10; 1 frame at 1: yaw 20
        Assert.Equal(new[] { "(356.00, 10.00, 0.00)", "(356.00, 20.00, 0.00)" }, Session.All(output, "Transform.eulerAngles"));
        var show = Shows(output)[1];
        Assert.Equal(2, Count(show, "Player"));
        Assert.Equal(1, Count(show, "PlayerCamera")); // BOB's camera is gone
    }

    [Fact]
    public void MouseLook_PitchIsClampedAtNinetyBothWays()
    {
        // Mouse Y of 100 and then -100 for 0.1 s each overshoots 90 degrees both ways, so the
        // camera's forward y must stop at 1 and -1.
        var output = World("goto 0 1 0 0\naxis Mouse Y 100\nwait 0.1\nget PlayerCamera Transform.forward\naxis Mouse Y -100\nwait 0.1\nget PlayerCamera Transform.forward\n");
        var forward = Session.All(output, "Transform.forward").Select(Vector).ToArray();
        Assert.Equal(1f, forward[0][1], 2); // straight up, not over
        Assert.Equal(-1f, forward[1][1], 2); // straight down
    }

    [Fact]
    public void RightClickEasesTheFieldOfViewTo25()
    {
        // The read 0.02 s after the click must lie strictly between the ends, showing an ease
        // rather than a jump. After 0.5 s more it must be 25 to one decimal.
        var fov = Numbers(World("key Mouse1\nwait 0.02\n" + Fov + "wait 0.5\n" + Fov), "Camera.fieldOfView");
        Assert.InRange(fov[0], 26f, 59f);
        Assert.Equal(25f, fov[1], 1);
    }

    [Fact]
    public void Zoom_SecondRightClickEasesBackTo60()
    {
        // The first click brings the view to 25. The second must ease back, again checked midway
        // and then at 60.
        var fov = Numbers(World("key Mouse1\nwait 0.5\nkey Mouse1\nwait 0.02\n" + Fov + "wait 0.5\n" + Fov), "Camera.fieldOfView");
        Assert.InRange(fov[0], 26f, 59f);
        Assert.Equal(60f, fov[1], 1);
    }

    [Fact]
    public void TabPausesWithTheHudAndResumes()
    {
        // keyCountText is expected to read 0, so the static count is reset first.
        KeyCount.currentKeyCount = 0;
        const string state = "get Time.timeScale\nget Theme AudioSource.mute\nget Cursor.lockState\nget PlayerCamera MouseLook.enabled\nshow\n";
        // The state is read once while paused and once after Tab again, so each All below is
        // paused then resumed.
        var output = World("join BOB\nwait 0.1\n" + Pause + state + Pause + state);
        Assert.Equal(new[] { "0", "1" }, Session.All(output, "Time.timeScale"));
        Assert.Equal(new[] { "True", "False" }, Session.All(output, "AudioSource.mute"));
        Assert.Equal(new[] { "Confined", "Locked" }, Session.All(output, "Cursor.lockState"));
        Assert.Equal(new[] { "False", "True" }, Session.All(output, "MouseLook.enabled"));
        var shows = Shows(output);
        // While paused, PauseCanvas is listed and the Tab object is not. After resuming, the
        // opposite holds.
        Assert.True(Shown(shows[1], "PauseCanvas") && !Shown(shows[1], "Tab"));
        Assert.Equal(new[] { "GeneralPauseMenu" }, PanelsShown(shows[1]));
        Assert.Contains("keyCountText (0.00, 0.00, 0.00) \"0\"", shows[1]);
        // playerCount 2 includes BOB, who joined before the pause.
        Assert.Contains("playerCount (0.00, 0.00, 0.00) \"2\"", shows[1]);
        Assert.Contains("currentRoomName (0.00, 0.00, 0.00) \"DRATABEX\"", shows[1]);
        Assert.True(!Shown(shows[2], "PauseCanvas") && Shown(shows[2], "Tab"));
    }

    [Fact]
    public void Pause_ClosesTheChatWheelAndQDoesNotOpenIt()
    {
        // Shows are [1] the wheel open with Q held, [2] after pausing, [3] Q released and held
        // again while still paused.
        var shows = Shows(World(Wheel + "show\n" + Pause + "show\nrelease Q\nwait 0.1\n" + Wheel + "show\n"));
        Assert.True(Shown(shows[1], "QuickChatWheel"));
        Assert.False(Shown(shows[2], "QuickChatWheel"));
        Assert.False(Shown(shows[3], "QuickChatWheel"));
    }

    [Fact]
    public void Pause_TabsShowOnePanelEachInviteCopiesTheRoomAndLinksOpen()
    {
        // The copy buffer is a static shared between runs, so it is cleared before checking what
        // the invite copies.
        GUIUtility.systemCopyBuffer = "";
        var tabs = new[] { "settingsMenuClick", "inviteSettingsClick", "ToControls", "generalSettingsClick" };
        // Each tab click is followed by a show, so shows [1] to [4] match the tabs in order. Then
        // the invite copies the room name and the three links are opened.
        var output = World(Pause + string.Concat(tabs.Select(t => $"click PauseMenuScript {t}\nshow\n"))
            + "click PauseMenuScript inviteUsersFunction\nget GUIUtility.systemCopyBuffer\n"
            + "click PauseMenuScript returnToHub\nclick PauseMenuScript joinDiscord\nclick PauseMenuScript visitTwitter\n");
        var shows = Shows(output);
        // Single() fails unless exactly one of the four panels is listed after each click.
        Assert.Equal(new[] { "settingsMenu", "inviteUsers", "ControlsMenu", "GeneralPauseMenu" }, shows.Skip(1).Select(show => PanelsShown(show).Single()));
        Assert.Equal("DRATABEX", Session.All(output, "GUIUtility.systemCopyBuffer").Single());
        Assert.Contains("open https://verse.example\nopen https://discord.gg/example-verse\nopen https://twitter.com/ExampleVerse", output.Replace("\r", ""));
    }

    [Fact]
    public void Pause_DisconnectFromEitherScriptOpensServerMenuUnpausedAndQuitEnds()
    {
        const string back = "wait 0.1\nget Time.timeScale\nget PhotonNetwork.InRoom\nshow\n";
        // From the paused world, disconnects once through BackToMenu and once through
        // PauseMenuScript, each followed by the same reads. It then rejoins and quits.
        var output = World(Pause + "click BackToMenu DisconnectPlayer\n" + back + Rejoin + Pause + "click PauseMenuScript DisconnectPlayer\n" + back
            + Rejoin + "click PauseMenuScript QuitGame\nshow\n");
        Assert.Equal(new[] { "1", "1" }, Session.All(output, "Time.timeScale"));
        Assert.Equal(new[] { "False", "False" }, Session.All(output, "PhotonNetwork.InRoom"));
        var shows = Shows(output);
        Assert.Equal(3, shows.Length); // the show after quit never runs
        Assert.All(shows.Skip(1), s => Assert.StartsWith("ServerMenu", s));
        Assert.EndsWith("quit", output.TrimEnd());
    }

    [Fact]
    public void QuickChatKeySendsThePhraseAndStartsTheCooldown()
    {
        // Key 2 pressed with the wheel open sends a phrase. The reads are Button5's interactable,
        // the status color and the chat text.
        var output = World(Wheel + "show\nkey Alpha2\nwait 0.1\nshow\nget Button5 Button.interactable\nget ChatStatusText TextMeshProUGUI.color\nget QuickChatText TextMeshPro.text\n");
        var shows = Shows(output);
        Assert.True(Shown(shows[1], "QuickChatWheel"));
        Assert.Contains("ChatStatusText (0.00, 0.00, 0.00) \"ACTIVE\"", shows[1]);
        Assert.Contains("ChatStatusText (0.00, 0.00, 0.00) \"COOLDOWN\"", shows[2]);
        Assert.False(Shown(shows[2], "QuickChatBubble")); // the sender's own bubble stays hidden
        Assert.Equal("False", Session.All(output, "Button.interactable").Single());
        Assert.Equal(Color.red.ToString(), Session.All(output, "TextMeshProUGUI.color").Single());
        Assert.Equal("I LOVE THIS!", Session.All(output, "TextMeshPro.text").Single());
    }

    [Fact]
    public void QuickChat_WheelButtonSendsItsPhraseAndTheCooldownEndsAfter305s()
    {
        // Button 3 sends FOLLOW ME, and key 1 comes 0.02 s later, inside the cooldown. The status
        // reads at 2.92 s and 3.12 s after the click bracket the cooldown's end.
        var output = World(Wheel + "click UIButtons ChatButton3\nwait 0.02\nkey Alpha1\nwait 2.9\nget QuickChatText TextMeshPro.text\n" + ChatStatus
            + "wait 0.2\n" + ChatStatus + "get ChatStatusText TextMeshProUGUI.color\nget Button8 Button.interactable\n");
        Assert.Equal("FOLLOW ME", Session.All(output, "TextMeshPro.text").Single()); // key 1 during the cooldown sent nothing
        Assert.Equal(new[] { "COOLDOWN", "ACTIVE" }, Session.All(output, "TextMeshProUGUI.text"));
        Assert.Equal(Color.green.ToString(), Session.All(output, "TextMeshProUGUI.color").Single());
        Assert.Equal("True", Session.All(output, "Button.interactable").Single());
    }

    [Fact]
    public void QuickChat_AnotherPlayersPhraseShowsOverTheirAvatarFor305s()
    {
        // BOB's Chat8 arrives once he has joined. The bubble must still be up after 3 s and gone
        // 0.1 s later.
        var shows = Shows(World("show\njoin BOB\nwait 0.1\n" + Wheel + "rpc BOB Chat8\nwait 3\nshow\nwait 0.1\nshow\n"));
        Assert.DoesNotContain("Exception", shows[1]); // BOB's copy, built after the own, leaves the wheel and the prompt box alone
        Assert.Contains("QuickChatBubble (0.00, 3.50, 0.00)", shows[2]);
        Assert.Contains("QuickChatText (0.00, 3.50, 0.00) \"I DISAGREE\"", shows[2]);
        Assert.False(Shown(shows[3], "QuickChatBubble"));
    }

    /// <summary>Minutes, colon, seconds with two decimals (the script does not pad the seconds).</summary>
    static void AssertTime(string show, string name, string minutes, string seconds)
    {
        // The optional 0 accepts seconds with or without a leading zero, e.g. 0:0.98 and 0:00.98.
        // Regex.Escape keeps the dot literal.
        Assert.Matches($"(?m)^{name} \\([^)]*\\) \"{minutes}:0?{Regex.Escape(seconds)}\"", show);
    }

    [Fact]
    public void TimerRunsFromStartToFinishAndShowsTheResults()
    {
        // Entering -30 1 0 starts the timer and entering -30 1 20 stops it. The first show is
        // live, the second stopped with results.
        var shows = Shows(World("goto -30 1 0\nwait 1\nshow\ngoto -30 1 20\nwait 0.5\nshow\n"));
        AssertTime(shows[1], "timerText", "0", "0.98"); // live
        Assert.Contains("StartTimer (0.00, 0.00, 0.00) playing", shows[1]);
        AssertTime(shows[2], "timerText", "0", "1.00"); // stopped on entering the finish
        AssertTime(shows[2], "timerResults", "0", "1.00");
        Assert.True(Shown(shows[2], "TimerResults"));
        Assert.Contains("finishSound (0.00, 0.00, 0.00) playing", shows[2]);
    }

    [Fact]
    public void Timer_ResetBlanksAndZeroesAndTheNextStartCountsFromZero()
    {
        // Starts at -30 1 0, goes to the reset at -30 1 -20 after 0.5 s, then starts again. The
        // 0.28 read after 0.3 s proves counting restarted from zero.
        var output = World("goto -30 1 0\nwait 0.5\ngoto -30 1 -20\nwait 0.1\nshow\ngoto -30 1 0\nwait 0.3\nshow\n");
        var shows = Shows(output);
        Assert.Contains("timerText (0.00, 0.00, 0.00) \"\"", shows[1]);
        Assert.Contains("timerReset (0.00, 0.00, 0.00) playing", shows[1]);
        AssertTime(shows[2], "timerText", "0", "0.28");
    }

    [Fact]
    public void FallingIntoTheZoneRespawnsAndCountsOncePerEntry()
    {
        // Falls from y -45 for 1.5 s and is then put at -55. Each entry into the zone respawns at
        // 41.15, 144.90 and adds one whoopsie.
        var shows = Shows(Session.Run(BobFirst + "goto 0 -45 0\nwait 1.5\nshow\ngoto 0 -55 0\nwait 0.1\nshow\n"));
        // x and z are fixed, while y may be any printed number.
        Assert.Matches("(?m)^Player \\(41\\.15, [-0-9.]+, 144\\.90\\)", shows[1]);
        Assert.Contains("PlayerIcon (41.15, 50.00, 144.90)", shows[1]); // the own avatar, not BOB's, though his was built first
        Assert.Contains("finalWhoopsieCount (0.00, 0.00, 0.00) \"1 WHOOPSIES\"", shows[1]); // once, though it fell for a while after
        Assert.Contains("respawnCountText (0.00, 0.00, 0.00) \"1\"", shows[1]);
        Assert.Contains("finalWhoopsieCount (0.00, 0.00, 0.00) \"2 WHOOPSIES\"", shows[2]);
        Assert.Contains("Respawn (0.00, 0.00, 0.00) playing", shows[2]);
    }

    [Fact]
    public void GraphicsPresetsSwitchEffectsQualityBirdsAndLabels()
    {
        // {0} becomes the preset's object name, so the same reads run for LowGraphics1 and
        // HighGraphics.
        const string state = "get {0} {0}.bloom.active\nget {0} {0}.ambience.active\nget QualitySettings.anisotropicFiltering\nget QualitySettings.antiAliasing\nget QualitySettings.shadows\nshow\n";
        var output = World("click LowGraphics1 EnableLowSettings\n" + string.Format(state, "LowGraphics1") + "click HighGraphics EnableHighSettings\n" + string.Format(state, "HighGraphics"));
        // The Low reads followed by the High reads must give False then True for both bloom and
        // ambience.
        foreach (var effect in new[] { ".bloom.active", ".ambience.active" })
            Assert.Equal(new[] { "False", "True" }, Session.All(output, "LowGraphics1" + effect).Concat(Session.All(output, "HighGraphics" + effect)));
        Assert.Equal(new[] { "Disable", "ForceEnable" }, Session.All(output, "QualitySettings.anisotropicFiltering"));
        Assert.Equal(new[] { "0", "8" }, Session.All(output, "QualitySettings.antiAliasing"));
        Assert.Equal(new[] { "Disable", "All" }, Session.All(output, "QualitySettings.shadows"));
        var shows = Shows(output);
        Assert.False(Shown(shows[1], "Birds"));
        // The \r characters are removed so the two label lines match as adjacent lines.
        Assert.Contains("Low_active (0.00, 0.00, 0.00) \"ACTIVE\"\nHigh_active (0.00, 0.00, 0.00) \"\"", shows[1].Replace("\r", ""));
        Assert.True(Shown(shows[2], "Birds"));
        Assert.Contains("Low_active (0.00, 0.00, 0.00) \"\"\nHigh_active (0.00, 0.00, 0.00) \"ACTIVE\"", shows[2].Replace("\r", ""));
    }

    [Fact]
    public void VolumeSliderSetsTheThemeVolume()
    {
        // 0.3 lies inside the 0 to 1 range the volume setter clamps to, so it must come back
        // unchanged.
        var output = World("set volumeSlider 0.3\nclick ChangeVolume setVolume\nget Theme AudioSource.volume\n");
        Assert.Equal("0.3", Session.All(output, "AudioSource.volume").Single());
    }

    [Fact]
    public void GuestEnteringShowsForTwoSecondsAndLeavingForFour()
    {
        // Shows come 0.1 s and 2.1 s after the join, then 2.1 s and 4.1 s after the leave. The
        // banner is up in the first of each pair and gone in the second.
        var shows = Shows(World("join BOB\nwait 0.1\nshow\nwait 2\nshow\nleave BOB\nwait 2.1\nshow\nwait 2\nshow\n"));
        Assert.Contains("activityText (0.00, 0.00, 0.00) \" A GUEST HAS ENTERED THE WORLD \"", shows[1]);
        Assert.False(Shown(shows[2], "activityBanner"));
        Assert.Contains("activityText (0.00, 0.00, 0.00) \" A GUEST HAS LEFT THE WORLD \"", shows[3]);
        Assert.False(Shown(shows[4], "activityBanner"));
    }

    [Fact]
    public void VoiceButtonsSwitchTransmitAndSwap()
    {
        // Each button sets Recorder.TransmitEnabled and swaps which of the two voice buttons is
        // listed.
        var output = World("click VoiceChat EnableVoice\nget voiceChat Recorder.TransmitEnabled\nshow\nclick VoiceChat DisableVoice\nget voiceChat Recorder.TransmitEnabled\nshow\n");
        Assert.Equal(new[] { "True", "False" }, Session.All(output, "Recorder.TransmitEnabled"));
        var shows = Shows(output);
        Assert.True(Shown(shows[1], "disableVoiceButton") && !Shown(shows[1], "enableVoiceButton"));
        Assert.True(Shown(shows[2], "enableVoiceButton") && !Shown(shows[2], "disableVoiceButton"));
    }

    [Fact]
    public void BelowTheWaterFogAndAmbienceAboveNeither()
    {
        // At 150 -4.5 0 fog must be on with Exponential mode, which differs from RenderSettings'
        // ExponentialSquared default, and Underwater plays. Back at the origin both are off.
        var output = World("goto 150 -4.5 0\nwait 0.1\nget RenderSettings.fog\nget RenderSettings.fogMode\nshow\ngoto 0 1 0\nwait 0.1\nget RenderSettings.fog\nshow\n");
        Assert.Equal(new[] { "True", "False" }, Session.All(output, "RenderSettings.fog"));
        Assert.Equal("Exponential", Session.All(output, "RenderSettings.fogMode").Single());
        var shows = Shows(output);
        Assert.Contains("Underwater (0.00, 0.00, 0.00) playing", shows[1]);
        Assert.DoesNotContain("Underwater (0.00, 0.00, 0.00) playing", shows[2]);
    }

    [Fact]
    public void ArtworkShowsWhileInsideAndEOpensTheListing()
    {
        // E is pressed inside the artwork area at 0 1 -60 and again at the origin. The second show
        // must have no NFT_Box and a blank text.
        var output = World("goto 0 1 -60 0\nwait 0.1\nshow\nkey E\nwait 0.1\ngoto 0 1 0 0\nwait 0.1\nkey E\nwait 0.1\nshow\n");
        var shows = Shows(output);
        Assert.True(Shown(shows[1], "NFT_Box"));
        Assert.Contains("NFT_Text (0.00, 0.00, 0.00) \" Alchemy Potion - Animated | 02 \\n \\n artist: Nimbus7 \\n \\n Press E To View \"", shows[1]);
        Assert.Contains("popUpSound (0.00, 0.00, 0.00) playing", shows[1]);
        Assert.Single(Regex.Matches(output, "(?m)^open https://www.enter.art/artist/nimbus7/nfts/alchemy-potion-animated-02$")); // E outside: nothing
        Assert.False(Shown(shows[2], "NFT_Box"));
        Assert.Contains("NFT_Text (0.00, 0.00, 0.00) \"\"", shows[2]);
    }

    [Fact]
    public void NpcBubbleAndSpeechWhileInside()
    {
        // Walking into the area at -60 1 0 shows the bubble and plays the speech. Back at the
        // origin the bubble is gone.
        var shows = Shows(World("goto -60 1 0\nwait 0.1\nshow\ngoto 0 1 0\nwait 0.1\nshow\n"));
        Assert.True(Shown(shows[1], "messageBubble"));
        Assert.Contains("speech (0.00, 0.00, 0.00) playing", shows[1]);
        Assert.False(Shown(shows[2], "messageBubble"));
    }

    [Fact]
    public void BillboardFacesAsTheCameraIconFollowsRotatorsTurn()
    {
        const string turns = "get Rotate Transform.eulerAngles\nget RotateAlternative Transform.eulerAngles\n";
        // BOB is built first. The own avatar faces yaw 90 and is pitched by Mouse Y -20 for 0.04 s
        // before the camera, billboard and icon vectors are read. The two rotators are then read
        // twice, 0.2 s apart.
        var output = Session.Run(BobFirst + "goto 5 1 7 90\naxis Mouse Y -20\nwait 0.04\naxis Mouse Y 0\nget PlayerCamera Transform.forward\nget BillboardScript Transform.forward\n"
            + "get PlayerCamera Transform.up\nget BillboardScript Transform.up\nget PlayerIcon Transform.up\nget PlayerIcon Transform.position\n" + turns + "wait 0.2\n" + turns);
        var forward = Session.All(output, "Transform.forward").Select(Vector).ToArray();
        var up = Session.All(output, "Transform.up").Select(Vector).ToArray();
        Assert.True(forward[0][0] > 0.9f && forward[0][1] < -0.3f); // the camera turned (yaw 90) and pitched down
        // On each axis, the billboard's forward and up must equal the camera's to two decimals.
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(forward[0][i], forward[1][i], 2); // the billboard faces as the camera faces
            Assert.Equal(up[0][i], up[1][i], 2);
        }
        Assert.Equal(new[] { 1f, 0f, 0f }, up[2].Select(v => System.MathF.Round(v, 2))); // the icon lies flat, its top toward the avatar's yaw
        // The icon sits at height 50 over the avatar at 5 1 7, which gives 5, 50, 7.
        Assert.Equal("(5.00, 50.00, 7.00)", Session.All(output, "Transform.position").Single());
        var e = Session.All(output, "Transform.eulerAngles").Select(Vector).ToArray();
        Assert.Equal(10f, e[2][1] - e[0][1], 2); // 10 physics steps: 10° about y
        Assert.Equal(10f, e[3][2] - e[1][2], 2); // and about z
    }
}
