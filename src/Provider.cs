using System.Linq;
using System.Numerics;
using System.Threading.Tasks;
using Nethereum.Web3;
using UnityEngine;

/// <summary>
/// Chain-wide reads (balances, transaction outcomes) and the node address every SDK class uses.
/// </summary>
public static class Provider
{
    /// <summary>The chain setting, read once from Resources.</summary>
    internal static readonly ChainData Chain = Resources.Load<ChainData>("ChainData");

    static readonly Web3 node = new Web3(Rpc());

    /// <summary>
    /// The node to talk to: none, or one ChainInfoManager lists for the configured chain, means
    /// ChainData's chainRPC; any other rpc is used as given.
    /// </summary>
    internal static string Rpc(string rpc = null)
    {
        if (rpc == null || ChainInfoManager.ChainDictionary.Values.Any(c => c.chainID == Chain.chainID && c.chainRPC == rpc))
            return Chain.chainRPC;
        return rpc;
    }

    internal static BigInteger ChainId => BigInteger.Parse(Chain.chainID);

    /// <summary>Balance in coins (ether units).</summary>
    public static async Task<decimal> GetBalance(string address)
    {
        var wei = await node.Eth.GetBalance.SendRequestAsync(address).ConfigureAwait(false);
        return Web3.Convert.FromWei(wei.Value);
    }

    /// <summary>Polls until the transaction is mined: "Success" if it succeeded, else "Failed".</summary>
    public static async Task<string> GetTransactionStatus(string hash)
    {
        var receipt = await node.TransactionReceiptPolling.PollForReceiptAsync(hash).ConfigureAwait(false);
        return receipt.Status.Value == 1 ? "Success" : "Failed";
    }
}
