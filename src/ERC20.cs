/*
 * Wraps an ERC20 contract: views go through SmartContract.Call and state changes through
 * SmartContract.SendTransaction, and only the ten functions in the ABI below can be reached.
 * FormattedBalanceOf awaits two views in turn, balance and then decimals, and scales the first by
 * the second. ConfigureAwait(false) keeps its continuations off the engine loop's context.
 */
using System.Numerics;
using System.Threading.Tasks;
using Nethereum.Web3;

/// <summary>
/// An ERC20 token; transactions are signed by the device wallet (CreateSigner.wallet, read when this is made).
/// </summary>
public class ERC20
{
    /// <summary>
    /// increaseAllowance and decreaseAllowance are extensions outside the ERC20 standard, so a
    /// token that lacks them fails those calls.
    /// </summary>
    const string ABI = @"[
{""type"":""function"",""name"":""name"",""stateMutability"":""view"",""inputs"":[],""outputs"":[{""name"":"""",""type"":""string""}]},
{""type"":""function"",""name"":""symbol"",""stateMutability"":""view"",""inputs"":[],""outputs"":[{""name"":"""",""type"":""string""}]},
{""type"":""function"",""name"":""decimals"",""stateMutability"":""view"",""inputs"":[],""outputs"":[{""name"":"""",""type"":""uint8""}]},
{""type"":""function"",""name"":""totalSupply"",""stateMutability"":""view"",""inputs"":[],""outputs"":[{""name"":"""",""type"":""uint256""}]},
{""type"":""function"",""name"":""balanceOf"",""stateMutability"":""view"",""inputs"":[{""name"":""account"",""type"":""address""}],""outputs"":[{""name"":"""",""type"":""uint256""}]},
{""type"":""function"",""name"":""transfer"",""stateMutability"":""nonpayable"",""inputs"":[{""name"":""to"",""type"":""address""},{""name"":""amount"",""type"":""uint256""}],""outputs"":[{""name"":"""",""type"":""bool""}]},
{""type"":""function"",""name"":""transferFrom"",""stateMutability"":""nonpayable"",""inputs"":[{""name"":""from"",""type"":""address""},{""name"":""to"",""type"":""address""},{""name"":""amount"",""type"":""uint256""}],""outputs"":[{""name"":"""",""type"":""bool""}]},
{""type"":""function"",""name"":""approve"",""stateMutability"":""nonpayable"",""inputs"":[{""name"":""spender"",""type"":""address""},{""name"":""amount"",""type"":""uint256""}],""outputs"":[{""name"":"""",""type"":""bool""}]},
{""type"":""function"",""name"":""increaseAllowance"",""stateMutability"":""nonpayable"",""inputs"":[{""name"":""spender"",""type"":""address""},{""name"":""addedValue"",""type"":""uint256""}],""outputs"":[{""name"":"""",""type"":""bool""}]},
{""type"":""function"",""name"":""decreaseAllowance"",""stateMutability"":""nonpayable"",""inputs"":[{""name"":""spender"",""type"":""address""},{""name"":""subtractedValue"",""type"":""uint256""}],""outputs"":[{""name"":"""",""type"":""bool""}]}
]";

    readonly SmartContract contract;

    /// <param name="rpc">Node address, resolved by Provider.Rpc.</param>
    public ERC20(string address, string rpc)
    {
        contract = new SmartContract(address, ABI, CreateSigner.wallet, rpc);
    }

    public Task<BigInteger> BalanceOf(string account) => contract.Call<BigInteger>("balanceOf", account);

    /// <summary>The balance in whole tokens (balance / 10^decimals) as a decimal string.</summary>
    public async Task<string> FormattedBalanceOf(string account)
    {
        var balance = await BalanceOf(account).ConfigureAwait(false);
        var decimals = await Decimals().ConfigureAwait(false);
        // A balance of 1500000000000000000 with 18 decimals gives 1.5 whole tokens; decimals is
        // uint8 on chain, so the int cast can't overflow.
        return Web3.Convert.FromWeiToBigDecimal(balance, (int)decimals).ToString();
    }

    public Task<string> Name() => contract.Call<string>("name");
    public Task<string> Symbol() => contract.Call<string>("symbol");
    public Task<BigInteger> TotalSupply() => contract.Call<BigInteger>("totalSupply");
    /// <summary>
    /// Read as BigInteger although the ABI type is uint8; FormattedBalanceOf narrows it to int.
    /// </summary>
    public Task<BigInteger> Decimals() => contract.Call<BigInteger>("decimals");

    // Transactions return the transaction hash; amounts are in the token's smallest unit.
    public Task<string> Transfer(string to, BigInteger amount) => Send("transfer", to, amount);
    public Task<string> TransferFrom(string from, string to, BigInteger amount) => Send("transferFrom", from, to, amount);
    /// <summary>
    /// Approve sets the spender's allowance to amount outright, whereas the two calls below raise
    /// or lower it by amount.
    /// </summary>
    public Task<string> Approve(string spender, BigInteger amount) => Send("approve", spender, amount);
    public Task<string> IncreaseAllowance(string spender, BigInteger amount) => Send("increaseAllowance", spender, amount);
    public Task<string> DecreaseAllowance(string spender, BigInteger amount) => Send("decreaseAllowance", spender, amount);

    /// <summary>
    /// All five writes take this path, passing null for SendTransaction's three parameters that
    /// come before the arguments.
    /// </summary>
    Task<string> Send(string function, params object[] input) => contract.SendTransaction(function, null, null, null, input);
}
