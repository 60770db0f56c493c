/*
 * Unity component that reads an ERC20 token's balance, name, symbol, supply and decimals, and
 * sends transfer and allowance transactions, logging each result. Awake creates one contract
 * client from the address in ExampleContracts and an RPC endpoint, and every method calls through
 * that shared field. Read methods log the returned value. Write methods log the transaction hash
 * the client returns. TransferFrom only works for the signing account after another account has
 * granted it an allowance through ApproveTokens or IncreaseAllowance.
 */
using System.Numerics;
using UnityEngine;

public class ERC20Examples : MonoBehaviour
{
    private ERC20 myERC20Contract;

    private void Awake()
    {
        // Assigned in Awake so every method below finds the client ready; any call made before
        // Awake would hit a null field.
        myERC20Contract = new ERC20(ExampleContracts.ERC20Contract, "https://testnet.skalenodes.com/v1/giant-half-dual-testnet");
    }

    private void Start()
    {
    }

    public async void GetBalance()
    {
        // Two separate calls for the same address: the raw integer in the token's smallest units,
        // and the client's formatted string form.
        BigInteger rawBalance = await myERC20Contract.BalanceOf("0xe6a733CAb202D70B286e7c16f5bC009B3F63E5Fa");
        string formattedBalance = await myERC20Contract.FormattedBalanceOf("0xe6a733CAb202D70B286e7c16f5bC009B3F63E5Fa");

        Debug.Log("Raw Token Balance: " + rawBalance.ToString());
        Debug.Log("Formatted Token Balance: " + formattedBalance);
    }

    public async void GetTokenName()
    {
        string tokenName = await myERC20Contract.Name();
        Debug.Log("Token Name: " + tokenName);
    }

    public async void GetTokenSymbol()
    {
        string tokenSymbol = await myERC20Contract.Symbol();
        Debug.Log("Token Symbol: " + tokenSymbol);
    }


    // How much tokens are available in this contract
    public async void GetTokenSupply()
    {
        BigInteger tokenSupply = await myERC20Contract.TotalSupply();
        Debug.Log("Token Supply: " + tokenSupply.ToString());
    }

    public async void GetTokenDecimals()
    {
        // Decimals gives the scale of raw amounts: with 18 decimals, a raw balance of
        // 1500000000000000000 is 1.5 tokens.
        BigInteger decimals = await myERC20Contract.Decimals();
        Debug.Log("Token Decimals: " + decimals.ToString());
    }

    public async void TransferTokens(string toAddress, BigInteger tokenAmount)
    {
        string transactionHash = await myERC20Contract.Transfer(toAddress, tokenAmount);
        Debug.Log($"Transfer {tokenAmount} tokens to {toAddress}. Transaction Hash: {transactionHash}");
    }

    // Tranfers tokens from another address to your account
    // You have to call ApproveTokens from another account to be able to make this call.
    public async void TransferFrom(string fromAddress, string toAddress, BigInteger tokenAmount)
    {
        // Under ERC20, this spends the allowance that fromAddress granted to the signing account,
        // and it fails if tokenAmount exceeds that allowance.
        string transactionHash = await myERC20Contract.TransferFrom(fromAddress, toAddress, tokenAmount);
        Debug.Log($"Transfer {tokenAmount} tokens from {fromAddress} to {toAddress}. Transaction Hash: {transactionHash}");
    }

    public async void ApproveTokens(string spenderAddress, BigInteger approvedAmount)
    {
        // Approve replaces the current allowance. For example, with an allowance of 100,
        // Approve(50) leaves 50, whereas IncreaseAllowance(50) leaves 150.
        string transactionHash = await myERC20Contract.Approve(spenderAddress, approvedAmount);
        Debug.Log($"Approve {approvedAmount} tokens for {spenderAddress}. Transaction Hash: {transactionHash}");
    }

    public async void IncreaseAllowance(string spenderAddress, BigInteger addedAmount)
    {
        string transactionHash = await myERC20Contract.IncreaseAllowance(spenderAddress, addedAmount);
        Debug.Log($"Increase allowance for {spenderAddress} by {addedAmount} tokens. Transaction Hash: {transactionHash}");
    }

    public async void DecreaseAllowance(string spenderAddress, BigInteger subtractedAmount)
    {
        string transactionHash = await myERC20Contract.DecreaseAllowance(spenderAddress, subtractedAmount);
        Debug.Log($"Decrease allowance for {spenderAddress} by {subtractedAmount} tokens. Transaction Hash: {transactionHash}");
    }
}
