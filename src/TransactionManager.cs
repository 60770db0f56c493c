/*
 * Exposes the game contract through a static instance. Awake builds it from ContractManager's
 * address and ABI with the wallet that CreateSigner loaded, so that wallet must exist before this
 * object wakes. GetStat reads a named value, and LogStat passes the name to SendTransaction and
 * returns its string result.
 */
using System;
using System.Numerics;
using System.Threading.Tasks;
using UnityEngine;
using Random = UnityEngine.Random;

public class TransactionManager : MonoBehaviour
{
    public SmartContract gameContract;
    public static TransactionManager instance; 

    void Awake()
    {
        instance = this;
        gameContract = new SmartContract(ContractManager.skaleAddress, ContractManager.skaleABI, CreateSigner.wallet);
    }

    public async Task<BigInteger> GetStat(string statName)
    {
        return await gameContract.Call<BigInteger>(statName);
    }

    public async Task<string> LogStat(string statName)
    {
        return await gameContract.SendTransaction(statName);
    }
}
