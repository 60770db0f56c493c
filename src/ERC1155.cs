/*
 * Reads go through SmartContract.Call and writes through SmartContract.SendTransaction, both
 * against the five-function ABI below, so nothing else on the contract can be reached.
 * GetTokenMetadata chains the uri read with an HTTP fetch of the JSON that the uri names. Awaits
 * use ConfigureAwait(false), so their continuations don't wait for the engine loop's context.
 */
using System.Net.Http;
using System.Numerics;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

/// <summary>
/// An ERC1155 multi-token; transactions are signed by the device wallet (CreateSigner.wallet, read when this is made).
/// </summary>
public class ERC1155
{
    const string ABI = @"[
{""type"":""function"",""name"":""balanceOf"",""stateMutability"":""view"",""inputs"":[{""name"":""account"",""type"":""address""},{""name"":""id"",""type"":""uint256""}],""outputs"":[{""name"":"""",""type"":""uint256""}]},
{""type"":""function"",""name"":""uri"",""stateMutability"":""view"",""inputs"":[{""name"":""id"",""type"":""uint256""}],""outputs"":[{""name"":"""",""type"":""string""}]},
{""type"":""function"",""name"":""setApprovalForAll"",""stateMutability"":""nonpayable"",""inputs"":[{""name"":""operator"",""type"":""address""},{""name"":""approved"",""type"":""bool""}],""outputs"":[]},
{""type"":""function"",""name"":""safeTransferFrom"",""stateMutability"":""nonpayable"",""inputs"":[{""name"":""from"",""type"":""address""},{""name"":""to"",""type"":""address""},{""name"":""id"",""type"":""uint256""},{""name"":""amount"",""type"":""uint256""},{""name"":""data"",""type"":""bytes""}],""outputs"":[]},
{""type"":""function"",""name"":""safeBatchTransferFrom"",""stateMutability"":""nonpayable"",""inputs"":[{""name"":""from"",""type"":""address""},{""name"":""to"",""type"":""address""},{""name"":""ids"",""type"":""uint256[]""},{""name"":""amounts"",""type"":""uint256[]""},{""name"":""data"",""type"":""bytes""}],""outputs"":[]}
]";

    /// <summary>
    /// One HttpClient, shared by all instances, for metadata fetches.
    /// </summary>
    static readonly HttpClient http = new HttpClient();
    readonly SmartContract contract;

    public ERC1155(string address) : this(address, null) { }

    /// <param name="rpc">Node address, resolved by Provider.Rpc.</param>
    public ERC1155(string address, string rpc)
    {
        contract = new SmartContract(address, ABI, CreateSigner.wallet, rpc);
    }

    public Task<BigInteger> BalanceOf(string owner, BigInteger id) => contract.Call<BigInteger>("balanceOf", owner, id);

    /// <summary>The contract's uri(id), with {id} left in place.</summary>
    public Task<string> TokenURI(BigInteger id) => contract.Call<string>("uri", id);

    /// <summary>Fetches and reads the token's metadata JSON (name, description, image).</summary>
    public async Task<TokenMetadata> GetTokenMetadata(BigInteger id)
    {
        // {id} becomes the id in lowercase hex padded to 64 digits, the form ERC1155 metadata URIs
        // use: id 26 becomes 62 zeros followed by 1a.
        var uri = (await TokenURI(id).ConfigureAwait(false)).Replace("{id}", id.ToString("x64"));
        // A failed HTTP status throws from GetStringAsync, and a body that isn't a JSON object
        // throws from Parse.
        var json = JObject.Parse(await http.GetStringAsync(uri).ConfigureAwait(false));
        // A missing key gives a null field rather than an error.
        return new TokenMetadata { Name = (string)json["name"], Description = (string)json["description"], ImageUrl = (string)json["image"] };
    }

    // Transactions return the transaction hash.
    public Task<string> SetApprovalForAll(string operatorAddress, bool approved) => Send("setApprovalForAll", operatorAddress, approved);
    /// <summary>
    /// id and amount are uint here although the ABI types are uint256, so values above
    /// uint.MaxValue can't be passed; the same holds for the batch arrays.
    /// </summary>
    public Task<string> SafeTransferFrom(string from, string to, uint id, uint amount, byte[] data) => Send("safeTransferFrom", from, to, id, amount, data);
    public Task<string> SafeBatchTransferFrom(string from, string to, uint[] ids, uint[] amounts, byte[] data) => Send("safeBatchTransferFrom", from, to, ids, amounts, data);

    Task<string> Send(string function, params object[] input) => contract.SendTransaction(function, null, null, null, input);

    /// <summary>The fields of ERC1155 metadata JSON the game shows.</summary>
    public class TokenMetadata
    {
        public string Name;
        public string Description;
        public string ImageUrl;
    }
}
