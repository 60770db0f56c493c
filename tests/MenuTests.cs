using Xunit;

public class MenuTests
{
    [Fact]
    public void J5_NicknameIsUpperCasedAndWelcomed()
    {
        var output = Session.Run(Session.Menu + "get setNameButton Button.interactable\nset nickNameInput ada lovelace x\nclick CreateAndJoinRooms setNickName\nwait 0.1\nget setNameButton Button.interactable\nget PhotonNetwork.NickName\nshow\n");
        Assert.Contains("Button.interactable = False", output);
        Assert.Contains("Button.interactable = True", output);
        Assert.Contains("PhotonNetwork.NickName = ADA LOVELACE", output);
        Assert.Contains("nameSetConfirmation (0.00, 0.00, 0.00) \"WELCOME ADA LOVELACE!\"", output);
    }
}
