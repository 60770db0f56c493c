/*
 * Unity component that reads token data from an ERC1155 contract and sends transfer and approval
 * transactions to it, logging each result to the console. Awake builds one contract client from
 * the address in ExampleContracts and an RPC endpoint, and every method goes through that shared
 * client. The public read methods use fixed sample inputs, while the private transaction methods
 * take their inputs as parameters and log the returned transaction hash.
 */
using System.Numerics;
using UnityEngine;

public class ERC1155Examples : MonoBehaviour
{
    private ERC1155 myERC1155Contract;

    private void Awake()
    {
        // Built in Awake so the client exists before Start or any UI-triggered call; calling a
        // method before Awake runs would dereference a null field.
        myERC1155Contract = new ERC1155(ExampleContracts.ERC1155Contract, "https://testnet.skalenodes.com/v1/giant-half-dual-testnet");
    }

    private void Start()
    {
    }

    /// <summary>
    /// Being async void, the method cannot be awaited by its caller, and exceptions from the
    /// awaited call are not returned to that caller.
    /// </summary>
    public async void GetTokenURI()
    {
        BigInteger tokenId = 1;
        string tokenURI = await myERC1155Contract.TokenURI(tokenId);
        Debug.Log($"Token URI: {tokenURI}");
    }

    public async void GetBalance()
    {
        string owner = "0xe6a733CAb202D70B286e7c16f5bC009B3F63E5Fa";
        BigInteger tokenId = 1;
        // An ERC1155 balance is held per owner and per token id, so both are needed.
        BigInteger balance = await myERC1155Contract.BalanceOf(owner, tokenId);
        Debug.Log($"Balance: {balance}");
    }

    // ERC1155Metadata: Get token metadata
    public async void GetTokenMetadata()
    {
        BigInteger tokenId = 1;
        var metadata = await myERC1155Contract.GetTokenMetadata(tokenId);
        Debug.Log($"Name: {metadata.Name}");
        Debug.Log($"Description: {metadata.Description}");
        Debug.Log($"Image: {metadata.ImageUrl}");
    }

    private async void SetApprovalForAll(string operatorAddress, bool approved)
    {
        string transactionHash = await myERC1155Contract.SetApprovalForAll(operatorAddress, approved);
        Debug.Log($"Set approval for all for {operatorAddress}. Transaction Hash: {transactionHash}");
    }

    // Safely transfer from
    private async void SafeTransferFrom(string fromAddress, string toAddress, uint tokenId, uint amount, byte[] data)
    {
        string transactionHash = await myERC1155Contract.SafeTransferFrom(fromAddress, toAddress, tokenId, amount, data);
        Debug.Log($"Safe transfer from {fromAddress} to {toAddress}. Transaction Hash: {transactionHash}");
    }

    // Safely batch transfer from
    private async void SafeBatchTransferFrom(string fromAddress, string toAddress, uint[] tokenIds, uint[] amounts, byte[] data)
    {
        string transactionHash = await myERC1155Contract.SafeBatchTransferFrom(fromAddress, toAddress, tokenIds, amounts, data);
        Debug.Log($"Safe batch transfer from {fromAddress} to {toAddress}. Transaction Hash: {transactionHash}");
    }
}
