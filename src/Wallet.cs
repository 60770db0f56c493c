using System.Threading;
using Nethereum.Web3.Accounts;

/// <summary>
/// A private key the game signs with locally.
/// </summary>
public class Wallet
{
    /// <summary>One account per wallet, so its nonce service is shared by every contract it signs for.</summary>
    internal readonly Account Account;

    /// <summary>
    /// Sends go out one at a time, so nonces reach the node in order (ganache in particular can
    /// strand a transaction whose nonce arrives early).
    /// </summary>
    internal readonly SemaphoreSlim SendLock = new SemaphoreSlim(1, 1);

    /// <param name="useChainId">True: sign for the chain ID of the ChainData setting (EIP-155).</param>
    public Wallet(string privateKey, bool useChainId)
    {
        Account = useChainId ? new Account(privateKey, Provider.ChainId) : new Account(privateKey);
    }

    public string GetPublicAddress() => Account.Address;
}
