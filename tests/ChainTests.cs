/*
 * Drives whole sessions through Session.Run with newline-separated command scripts (wait, show,
 * click, scan, goto, key, rpc, get) and checks the printed log. The areas covered are the device
 * wallet and its gas funding, faucet failures, minting and then owning the map through both wallet
 * paths, the wallet panel, world pickups, and the ERC-20 and ERC-1155 sample scenes. For the
 * pickups, Session.Total reads the running counters back. Tests that pass a data folder run two
 * sessions over the same folder, so the second one sees what the first stored. Tests that change
 * statics (ContractManager.gasEndpoint, KeyCount.currentKeyCount) reset them first or restore them
 * in finally, because later runs read the same values.
 */
using System.IO;
using Xunit;

/// <summary>Tests on the chain stand-in (stubs/chain must be up: the README's test command).</summary>
public class ChainTests
{
    /// <summary>
    /// Recipient for every ERC-20 call below. The same text is interpolated into the expected
    /// messages, so the script and the assertions cannot drift apart.
    /// </summary>
    const string Account = "0x00000000000000000000000000000000000000aa";

    [Fact]
    public void DeviceWalletIsMadeFundedAndReused()
    {
        // A fresh temporary folder means the first run finds no stored wallet and has to create
        // one and request gas. Handing the same folder to the second run is what lets that run
        // reuse the wallet.
        var data = Directory.CreateTempSubdirectory().FullName;
        var first = Session.Run("wait 5\nshow\n", data);
        Assert.Contains("Attempting to send gas!", first);
        Assert.Contains("Gas Call Made Successfully!", first);
        Assert.Contains("scene ConnectWallet", first);
        // Captures the account the first run created, so the second run can be checked to log in
        // to that same account.
        var address = System.Text.RegularExpressions.Regex.Match(first, "Account: (0x[0-9a-fA-F]{40})").Groups[1].Value;

        var second = Session.Run("wait 1\nshow\n", data);
        Assert.Contains($"Account: {address} logged in successfully!", second);
        // A balance of 1 together with no gas request shows that the already funded wallet skips
        // the faucet on the second start.
        Assert.Contains("Signer Gas Balance: 1", second);
        Assert.DoesNotContain("Attempting to send gas!", second);
        Assert.Contains("scene ConnectWallet", second);
    }

    [Fact]
    public void FaucetFailuresTakeTheirPaths()
    {
        // The endpoint is a static that the other tests also use, so it is saved here and put back
        // in finally even when an assertion throws.
        var faucet = ContractManager.gasEndpoint;
        try
        {
            // Appending text keeps the host reachable but the path wrong. The log must then report
            // a protocol error and move to the Signer scene.
            ContractManager.gasEndpoint = faucet + "bad";
            var refused = Session.Run("wait 5\nshow\n");
            Assert.Contains("Protocol Error!", refused);
            Assert.Contains("scene Signer", refused);

            // With an endpoint that nothing answers on, the request cannot connect. The run must
            // then print Connection Error and fall back to ConnectWallet instead of Signer.
            ContractManager.gasEndpoint = "http://127.0.0.1:9/";
            var unreachable = Session.Run("wait 5\nshow\n");
            Assert.Contains("Connection Error!", unreachable);
            Assert.Contains("scene ConnectWallet", unreachable);
        }
        finally { ContractManager.gasEndpoint = faucet; }
    }

    [Fact]
    public void WalletConnectAccountGetsTheMapThenOwnsIt()
    {
        // A GUID's 32 hex digits plus eight zeros make a fresh 40-digit account on every run, so
        // the first session never finds it already owning the map.
        var account = "0x" + System.Guid.NewGuid().ToString("N") + "00000000";
        // The scan command hands the account to the QR flow. The read of signerButton 0.02 s later
        // checks that the button is off right after the scan. The two shows then capture the state
        // before and after the mint completes.
        var minted = Session.Run("wait 5\nget qrCode RawImage.texture\nscan " + account + "\nwait 0.02\nget signerButton Button.interactable\nshow\nwait 3\nshow\nget ConnectWallet.usingWalletConnect\n");
        // The backreference \1 requires a square QR texture: Texture2D 256x256 matches, Texture2D
        // 256x128 does not.
        Assert.Matches(@"RawImage.texture = Texture2D (\d+)x\1", minted);
        Assert.Contains("Transaction hash: 0x", minted);
        Assert.Equal("False", Session.Got(minted, "Button.interactable"));
        Assert.Contains("Owns Map: False", minted);
        // Only the log between the first and second ConnectWallet shows is searched, and
        // walletConnectObject must not be listed there.
        Assert.DoesNotContain("walletConnectObject", minted.Split("scene ConnectWallet")[1]);
        Assert.Contains("scene ServerMenu", minted);
        Assert.Equal("True", Session.Got(minted, "ConnectWallet.usingWalletConnect")); // minted through WalletConnect

        // The same account in a new session already owns the map. So no transaction is sent, and
        // the address appears in walletAddress.
        var owned = Session.Run("wait 5\nscan " + account + "\nwait 1\nshow\nget ConnectWallet.usingWalletConnect\n");
        Assert.Contains("Owns Map: True", owned);
        Assert.DoesNotContain("Transaction hash", owned);
        Assert.Contains("Using Wallet Connect: " + account, owned);
        Assert.Contains($"walletAddress (0.00, 0.00, 0.00) \"{account}\"", owned);
        Assert.Equal("True", Session.Got(owned, "ConnectWallet.usingWalletConnect"));
    }

    [Fact]
    public void BuiltInWalletMintsOnceThenOwns()
    {
        // Shared data folder: the first run mints with the built-in wallet, and the second reuses
        // the stored wallet and must not mint again.
        var data = Directory.CreateTempSubdirectory().FullName;
        var first = Session.Run(Session.Signed + "show\n", data);
        Assert.Contains("Transaction hash: 0x", first);
        Assert.Contains("scene ServerMenu", first);

        var again = Session.Run("wait 1\nclick ConnectWallet UseBuiltInWallet\nwait 1\nshow\n", data);
        Assert.DoesNotContain("Transaction hash", again);
        Assert.Contains("scene ServerMenu", again);
    }

    [Fact]
    public void WalletPanelShowsAddressAndBalance()
    {
        // Opens the wallet, opens the map, closes both, then follows the on-chain link. Each show
        // marks one of these steps, and the explorer link comes out as an open line.
        var output = Session.Run(Session.Signed + "click WalletInfo OpenWallet\nwait 0.5\nshow\nclick WalletInfo ViewMap\nwait 0.1\nshow\n"
            + "click WalletInfo CloseMap\nclick WalletInfo CloseWallet\nwait 0.1\nshow\nclick WalletInfo ViewOnChain\n");
        var address = System.Text.RegularExpressions.Regex.Match(output, "Using Signer: (0x[0-9a-fA-F]{40})").Groups[1].Value;
        // panels[0] is everything before the first ServerMenu show. [1] is the wallet view, [2]
        // the map view and [3] the view after both were closed.
        var panels = output.Split("scene ServerMenu");
        Assert.Contains($"walletMenuAddress (0.00, 0.00, 0.00) \"{address}\"", panels[1]);
        // The balance must read 0.99 followed by more digits, e.g. 0.9987. A reading of exactly 1
        // fails.
        Assert.Matches("sFuelBalance \\(0.00, 0.00, 0.00\\) \"0.99\\d+\"", panels[1]);
        Assert.DoesNotContain("serverMenu", panels[1]);
        Assert.Contains("nftMenu", panels[2]);
        // The trailing space keeps walletMenuAddress from matching, so only the walletMenu panel
        // itself must be gone.
        Assert.DoesNotContain("walletMenu ", panels[2]);
        Assert.Contains("serverMenu", panels[3]);
        Assert.Contains("walletButton", panels[3]);
        Assert.DoesNotContain("nftMenu", panels[3]);
        Assert.Contains("open https://giant-half-dual-testnet.explorer.testnet.skalenodes.com/address/", output);
    }

    [Fact]
    public void AvatarSpawnsInRangeAndArrivalIsLogged()
    {
        // The counter keeps growing across sessions, so the check is relative to the value read
        // before this run's join.
        var before = Session.Total("totalPlayersConnected");
        var output = Session.Run(Session.Signed + "click CreateAndJoinRooms JoinOfficalRoom\nwait 1\nshow\n");
        // Multiline lets ^ match at each line start. Match returns the first Player line, whose x
        // and z are then parsed.
        var spawn = System.Text.RegularExpressions.Regex.Match(output, @"^Player \((-?[\d.]+), ([\d.]+), (-?[\d.]+)\)", System.Text.RegularExpressions.RegexOptions.Multiline);
        // Spawn x and z must each lie within 2 units of the origin.
        Assert.InRange(float.Parse(spawn.Groups[1].Value), -2f, 2f);
        Assert.InRange(float.Parse(spawn.Groups[3].Value), -2f, 2f);
        Assert.Equal(before + 1, Session.Total("totalPlayersConnected"));
    }

    [Fact]
    public void KeyIsCollectedAndNotesOpenWhileLookedAt()
    {
        // Earlier runs may leave the static key count above zero, so it is reset before the test
        // expects exactly 1.
        KeyCount.currentKeyCount = 0;
        var before = Session.Total("totalKeysCollected");
        // Runs with no data folder in two steps. The second step builds its script from the first
        // step's output o through Session.CollectKey.
        var output = Session.Run(null, _ => Session.Signed + "click CreateAndJoinRooms JoinOfficalRoom\nwait 0.3\nshow\n",
            o => Session.CollectKey(o) + "show\nget KeyCount.currentKeyCount\n"
                + "goto -6 1 -25 180\nwait 0.1\nshow\nkey E\nwait 0.1\nshow\naxis Mouse Y 200\nwait 0.1\nshow\n");
        // views[1] is the first step's show. views[2] comes from the CollectKey script (six keys,
        // collect prompt) and [3] has five keys left. [4] to [6] are the note: looked at, opened
        // with E, then after Mouse Y turned the view up.
        var views = output.Split("scene Main");
        Assert.Contains("NFT_Text (0.00, 0.00, 0.00) \" Press E To Collect \"", views[2]);
        Assert.Contains("RayCastCollisionSound (0.00, 0.00, 0.00) playing", views[2]);
        // Splitting at lines that begin with "Key (" gives one more piece than there are keys
        // listed, hence the minus one.
        Assert.Equal(6, views[2].Split("\nKey (").Length - 1);
        Assert.Equal(5, views[3].Split("\nKey (").Length - 1);
        Assert.Equal("1", Session.Got(output, "KeyCount.currentKeyCount"));
        Assert.Equal(before + 1, Session.Total("totalKeysCollected"));
        Assert.Contains("NFT_Text (0.00, 0.00, 0.00) \" Press E To View \"", views[4]);
        Assert.DoesNotContain("NoteMessage1", views[4]);
        Assert.Contains("NoteMessage1", views[5]);
        Assert.DoesNotContain("NoteMessage1", views[6]); // looking up at the sky, a miss
    }

    [Fact]
    public void ChestNeedsAKeyAndOpensWithOne()
    {
        KeyCount.currentKeyCount = 0;
        var before = Session.Total("totalChestsUnlocked");
        // The first step tries the chest with no key (Key Required, and E leaves hatchClosed) and
        // then walks away. The second step collects a key first and then opens the chest.
        var output = Session.Run(null, _ => Session.Signed + "click CreateAndJoinRooms JoinOfficalRoom\nwait 0.3\n"
                + "goto 20 1 0\nwait 0.1\nshow\nkey E\nwait 0.1\nshow\ngoto 0 1 0\nwait 0.1\nshow\n",
            o => Session.CollectKey(o) + "goto 20 1 0\nwait 0.1\nshow\nkey E\nwait 0.5\nshow\nget Chest BoxCollider.enabled\nget KeyCount.currentKeyCount\n");
        // views[1] to [3] are the keyless attempt, [4] comes from the CollectKey script, and [5]
        // and [6] are the attempt with a key.
        var views = output.Split("scene Main");
        Assert.Contains("promptText (0.00, 0.00, 0.00) \" Key Required! \"", views[1]);
        Assert.Contains("hatchClosed", views[2]);
        Assert.DoesNotContain("promptText", views[3]);
        Assert.Contains("promptText (0.00, 0.00, 0.00) \" Press E To Open \"", views[5]);
        Assert.Contains("hatchOpen", views[6]);
        Assert.Contains("hiddenMessage", views[6]);
        Assert.DoesNotContain("hatchClosed", views[6]);
        Assert.DoesNotContain("promptText", views[6]);
        // The opened chest turns its BoxCollider off, and the key count is back to 0, so the key
        // was spent.
        Assert.Equal("False", Session.Got(output, "BoxCollider.enabled"));
        Assert.Equal("0", Session.Got(output, "KeyCount.currentKeyCount"));
        Assert.Equal(before + 1, Session.Total("totalChestsUnlocked"));
    }

    [Fact]
    public void WeaponIsEquippedSentAndLogged()
    {
        var before = Session.Total("totalWeaponsPickedUp");
        // BOB joins standing at the Sword, and E pressed far from any weapon must equip nothing.
        // The own avatar then walks to the Anchor and equips it, equips the Mask and walks off.
        // Finally BOB broadcasts a switch to the Rod.
        var output = Session.Run(Session.Signed + "click CreateAndJoinRooms JoinOfficalRoom\nwait 0.3\n"
            + "join BOB 30 1 0\nwait 0.1\nkey E\nwait 0.5\nshow\n" // BOB stands at the Sword; E from afar equips nothing
            + "goto 30 1 10\nwait 0.1\nshow\nget Anchor Outline.OutlineWidth\nkey E\nwait 0.5\nshow\n"
            + "goto 30 1 30\nwait 0.1\nkey E\nwait 0.5\ngoto 0 1 -10\nwait 0.1\nshow\nget Mask Outline.OutlineWidth\n"
            + "rpc BOB BroadcastWeaponSwitch Rod\nwait 0.5\nshow\n");
        // Views follow the shows: [1] after the distant E, [2] near the Anchor, [3] after
        // equipping it, [4] away from the Mask after equipping it, [5] after BOB's broadcast.
        var views = output.Split("scene Main");
        Assert.DoesNotContain("SwordWeapon", views[1]);
        Assert.Contains("promptText (0.00, 0.00, 0.00) \" Press E To Equip \"", views[2]);
        Assert.Contains("Outline.OutlineWidth = 10", output);
        Assert.Contains("AnchorWeapon", views[3]);
        Assert.DoesNotContain("SwordWeapon", views[3]);
        Assert.Contains("MaskWeapon", views[4]);
        Assert.DoesNotContain("AnchorWeapon", views[4]);
        Assert.DoesNotContain("promptText", views[4]);
        // The expected 0 is the Mask's outline read after walking away. The Anchor's read, taken
        // while standing near it, printed 10.
        Assert.Equal("0", Session.Got(output, "Outline.OutlineWidth"));
        Assert.Contains("RodWeapon (30.00, 1.00, 0.00)", views[5]);
        Assert.Equal(before + 2, Session.Total("totalWeaponsPickedUp")); // BOB's pickup is logged by BOB
    }

    [Fact]
    public void StatisticsShowTheTotalsAndRise()
    {
        // Reads players and items once after joining. It then picks up the weapon at 30 1 0, waits
        // 11 s, and reads items, keys and chests.
        var output = Session.Run(Session.Signed + "click CreateAndJoinRooms JoinOfficalRoom\nwait 1.2\nget playersText TextMeshPro.text\nget itemsText TextMeshPro.text\n"
            + "goto 30 1 0\nwait 0.1\nkey E\nwait 11\nget itemsText TextMeshPro.text\nget keysText TextMeshPro.text\nget chestsText TextMeshPro.text\n");
        // Only lines of the form TextMeshPro.text = digits are matched, in print order: [0]
        // players, [1] items before, [2] items after, [3] keys, [4] chests.
        var items = System.Text.RegularExpressions.Regex.Matches(output, "^TextMeshPro.text = (\\d+)", System.Text.RegularExpressions.RegexOptions.Multiline);
        Assert.Equal(5, items.Count);
        Assert.Equal(Session.Total("totalPlayersConnected").ToString(), items[0].Groups[1].Value);
        // The single pickup must raise the items counter by exactly one, e.g. 41 before and 42
        // after.
        Assert.Equal(int.Parse(items[1].Groups[1].Value) + 1, int.Parse(items[2].Groups[1].Value));
        Assert.Equal(Session.Total("totalKeysCollected").ToString(), items[3].Groups[1].Value);
        Assert.Equal(Session.Total("totalChestsUnlocked").ToString(), items[4].Groups[1].Value);
    }

    [Fact]
    public void Erc20SampleReadsAndSends()
    {
        // All clicks run in the Examples scene. Transfers move 0 tokens, and the allowance calls
        // use 5, 5 and 2.
        var output = Session.Run("wait 5\nload Examples\nwait 0.1\nclick ERC20Examples GetBalance\nclick ERC20Examples GetTokenName\nclick ERC20Examples GetTokenSymbol\n"
            + "click ERC20Examples GetTokenSupply\nclick ERC20Examples GetTokenDecimals\nwait 0.5\n"
            + $"click ERC20Examples TransferTokens {Account} 0\nwait 1\nclick ERC20Examples ApproveTokens {Account} 5\nwait 1\n"
            + $"click ERC20Examples IncreaseAllowance {Account} 5\nwait 1\nclick ERC20Examples DecreaseAllowance {Account} 2\nwait 1\n"
            + $"click ERC20Examples TransferFrom 0x00000000000000000000000000000000000000bb {Account} 0\nwait 2\n");
        // A raw balance of 10^24 with 18 decimals formats to 10^24 / 10^18 = 1000000.
        Assert.Contains("Raw Token Balance: 1000000000000000000000000", output);
        Assert.Contains("Formatted Token Balance: 1000000", output);
        Assert.Contains("Token Name: Example Token", output);
        Assert.Contains("Token Symbol: EXT", output);
        Assert.Contains("Token Supply: 1000000000000000000000000", output);
        Assert.Contains("Token Decimals: 18", output);
        // Inside the interpolated string {{64}} becomes the regex quantifier {64}, i.e. a 32-byte
        // hash in hex.
        Assert.Matches($"Transfer 0 tokens to {Account}. Transaction Hash: 0x[0-9a-f]{{64}}", output);
        Assert.Matches($"Approve 5 tokens for {Account}. Transaction Hash: 0x[0-9a-f]{{64}}", output);
        Assert.Matches($"Increase allowance for {Account} by 5 tokens. Transaction Hash: 0x[0-9a-f]{{64}}", output);
        Assert.Matches($"Decrease allowance for {Account} by 2 tokens. Transaction Hash: 0x[0-9a-f]{{64}}", output);
        // 0x0+bb matches the from-address as zeros followed by bb without writing out every digit.
        Assert.Matches($"Transfer 0 tokens from 0x0+bb to {Account}. Transaction Hash: 0x[0-9a-f]{{64}}", output);
    }

    [Fact]
    public void Erc1155SampleReadsUriBalanceAndMetadata()
    {
        var output = Session.Run("wait 5\nload Examples\nwait 0.1\nclick ERC1155Examples GetTokenURI\nclick ERC1155Examples GetBalance\nclick ERC1155Examples GetTokenMetadata\nwait 1\n");
        // The URI keeps the literal {id} placeholder, while the metadata's image names token 1.
        Assert.Contains("Token URI: http://127.0.0.1:8546/{id}.json", output);
        Assert.Contains("Balance: 1", output);
        Assert.Contains("Name: Example Token", output);
        Assert.Contains("Description: Token 1 of the example ERC1155", output);
        Assert.Contains("Image: http://127.0.0.1:8546/1.png", output);
    }
}
