// Addresses and ABIs of the contracts on the local chain stand-in (stubs/chain).
public static class ContractManager
{
    // Map NFT contract (ERC1155, token id 1)
    public static string avaxAddress = "0x5b1869D9A4C187F2EAa108f3062412ecf0526b24";
    /// <summary>
    /// The ABI holds only mint, which takes a recipient address and returns nothing, so no token id
    /// or amount is passed.
    /// </summary>
    public static string avaxABI = @"[{""inputs"":[{""internalType"":""address"",""name"":""to"",""type"":""address""}],""name"":""mint"",""outputs"":[],""stateMutability"":""nonpayable"",""type"":""function""}]";

    // Game statistics contract
    public static string skaleAddress = "0xe78A0F7E598Cc8b0Bb87894B0F60dD2a88d6a8Ab";
    /// <summary>
    /// Four uint256 view counters, for keys, chests, weapons picked up and players, plus four
    /// no-argument state-changing functions, collectKey, unlockChest, pickUpWeapon and
    /// connectPlayer, none of which returns a value.
    /// </summary>
    public static string skaleABI = @"[{""inputs"":[],""name"":""totalKeysCollected"",""outputs"":[{""internalType"":""uint256"",""name"":"""",""type"":""uint256""}],""stateMutability"":""view"",""type"":""function""},{""inputs"":[],""name"":""totalChestsUnlocked"",""outputs"":[{""internalType"":""uint256"",""name"":"""",""type"":""uint256""}],""stateMutability"":""view"",""type"":""function""},{""inputs"":[],""name"":""totalWeaponsPickedUp"",""outputs"":[{""internalType"":""uint256"",""name"":"""",""type"":""uint256""}],""stateMutability"":""view"",""type"":""function""},{""inputs"":[],""name"":""totalPlayersConnected"",""outputs"":[{""internalType"":""uint256"",""name"":"""",""type"":""uint256""}],""stateMutability"":""view"",""type"":""function""},{""inputs"":[],""name"":""collectKey"",""outputs"":[],""stateMutability"":""nonpayable"",""type"":""function""},{""inputs"":[],""name"":""unlockChest"",""outputs"":[],""stateMutability"":""nonpayable"",""type"":""function""},{""inputs"":[],""name"":""pickUpWeapon"",""outputs"":[],""stateMutability"":""nonpayable"",""type"":""function""},{""inputs"":[],""name"":""connectPlayer"",""outputs"":[],""stateMutability"":""nonpayable"",""type"":""function""}]";

    // Gas faucet: the wallet address is appended to this
    public static string gasEndpoint = "http://127.0.0.1:8546/";
}
