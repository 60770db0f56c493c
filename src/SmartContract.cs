using System.Threading.Tasks;
using Nethereum.Contracts;
using Nethereum.Hex.HexTypes;
using Nethereum.Web3;
using Nethereum.Web3.Accounts;

/// <summary>
/// A contract reached by function name through its ABI; transactions are signed by the wallet.
/// </summary>
public class SmartContract
{
    readonly Contract contract;
    readonly Wallet wallet;

    /// <param name="wallet">Signs transactions; null is fine for calls only.</param>
    /// <param name="rpc">Node address, resolved by Provider.Rpc.</param>
    public SmartContract(string address, string abi, Wallet wallet, string rpc = null)
    {
        this.wallet = wallet;
        var web3 = new Web3(Provider.Rpc(rpc));
        if (wallet != null)
            // Own manager on this node, signing locally with the wallet's account (and its shared nonces).
            web3.TransactionManager = new AccountSignerTransactionManager(web3.Client, wallet.Account) { UseLegacyAsDefault = true };
        contract = web3.Eth.GetContract(abi, address);
    }

    /// <summary>Read-only call of a function, decoding its single output as T.</summary>
    public Task<T> Call<T>(string function, params object[] input) =>
        contract.GetFunction(function).CallAsync<T>(input);

    /// <summary>Signs and sends a call of the function; returns the transaction hash. Gas is estimated when null.</summary>
    public async Task<string> SendTransaction(string function, HexBigInteger gas = null, HexBigInteger gasPrice = null, HexBigInteger value = null, params object[] input)
    {
        var f = contract.GetFunction(function);
        var from = wallet.GetPublicAddress();
        // Untyped functions would otherwise get the 21000 default; estimating also surfaces reverts before a nonce is taken.
        gas ??= await f.EstimateGasAsync(from, null, value, input).ConfigureAwait(false);
        await wallet.SendLock.WaitAsync().ConfigureAwait(false);
        try
        {
            return await f.SendTransactionAsync(from, gas, gasPrice, value, input).ConfigureAwait(false);
        }
        catch
        {
            // A nonce taken by a send the node refused would leave a gap: count again from the node.
            await wallet.Account.NonceService.ResetNonceAsync().ConfigureAwait(false);
            throw;
        }
        finally
        {
            wallet.SendLock.Release();
        }
    }
}
