/*
 * Prepares the local signing account. It tries to create an account keyed by the device identifier
 * with a fresh random password, then loads its private key into the static wallet that
 * TransactionManager and WalletInfo later use. After loading, it saves the address in PlayerPrefs
 * and checks the balance. A positive balance goes straight to the ConnectWallet scene, while a
 * zero balance first requests gas from ContractManager's endpoint.
 */
using System.Collections;
using System.Numerics;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using Nethereum.Web3.Accounts.Managed;
using Nethereum.Util;
using System;
using Nethereum.Hex.HexTypes;
using System.IO;

public class CreateSigner : MonoBehaviour
{
    private string signerId;
    public static Wallet wallet;

    void Awake()
    {
    }

    public void Start()
    {  
        CreateAccount();
    }

    public void CreateAccount()
    {
        signerId = SystemInfo.deviceUniqueIdentifier; 
        string password = PasswordGenerator.GenerateRandomPassword(32);

        if (Signer.Create(signerId, password))
        {
            Debug.Log("Account created successfully with ID: " + signerId);
            // After a fresh creation, the load is delayed two seconds through Invoke. When Create
            // reports false, the load runs at once.
            Invoke("LoadAccount", 2f);
        }
        else
        {
            LoadAccount();
        }
    }

    public async void LoadAccount()
    {
        try
        {
            // Any exception from loading, building the wallet or the balance call lands in the
            // catch below and is only logged, so the scene stays put. A null key also stays here,
            // with no log.
            string privateKey = Signer.Load(signerId, WindowsKeystore.GetStringFromKeystore(signerId));
            if (privateKey != null)
            {
                wallet = new Wallet(privateKey, true);
                string account = wallet.GetPublicAddress();
                Debug.Log("Account: " + account + " logged in successfully!");
                PlayerPrefs.SetString("SignerAddress", account);

                Debug.Log("Checking Gas...");
                decimal gasBalance = await Provider.GetBalance(account);

                if (gasBalance > 0.00m)
                {
                    Debug.Log("Signer Gas Balance: " + gasBalance);
                    SceneManager.LoadScene("ConnectWallet");
                }
                else
                {
                    Debug.Log("Attempting to send gas!");
                    StartCoroutine(SendGas(account));
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log("Can't Login: " + e);
        }
    }

    public IEnumerator SendGas(string walletAddress)
    {
        string apiEndpoint = ContractManager.gasEndpoint + walletAddress;
        using UnityWebRequest webRequest = UnityWebRequest.Get(apiEndpoint);
        yield return webRequest.SendWebRequest();
        Debug.Log("Attempting to send gas to signer..");

        // Success and connection errors both move on to ConnectWallet. A protocol error is logged
        // and leaves the player on this scene, and any other result does nothing.
        switch (webRequest.result)
        {
            case UnityWebRequest.Result.Success:
                Debug.Log("Gas Call Made Successfully!");
                SceneManager.LoadScene("ConnectWallet");
                break;
            case UnityWebRequest.Result.ConnectionError:
                Debug.Log("Connection Error!");
                SceneManager.LoadScene("ConnectWallet");
                break;
            case UnityWebRequest.Result.ProtocolError:
                Debug.Log("Protocol Error!");
                Debug.Log(webRequest.error);
                break;
        }
    }
}
