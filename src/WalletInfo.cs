/*
 * Runs the wallet panel of the server menu. Start shows either the connected external account or
 * the signer account, chosen by ConnectWallet.usingWalletConnect and read from PlayerPrefs. The
 * button handlers swap between the server, wallet and map panels, and opening the wallet also
 * fetches a balance for display.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WalletInfo : MonoBehaviour
{
    public TextMeshProUGUI walletAddress;
    public TextMeshProUGUI walletMenuAddress;
    public TextMeshProUGUI sFuelBalance;
    public GameObject serverMenu;
    public GameObject walletMenu;
    public GameObject nftMenu;
    public GameObject walletButton;
    public string addressInUse;

    private void Start()
    {
        if (ConnectWallet.usingWalletConnect)
        {
            Debug.Log("Using Wallet Connect: " + PlayerPrefs.GetString("WalletConnectAccount"));
            addressInUse = PlayerPrefs.GetString("WalletConnectAccount");
            walletAddress.text = addressInUse;
            walletMenuAddress.text = addressInUse;
        }
        else
        {
            if (!ConnectWallet.usingWalletConnect)
            {
                Debug.Log("Using Signer: " + PlayerPrefs.GetString("SignerAddress"));
                addressInUse = PlayerPrefs.GetString("SignerAddress");
                walletAddress.text = addressInUse;
                walletMenuAddress.text = addressInUse;
            }
        }
    }

    public async void OpenWallet()
    {
        walletButton.SetActive(false);
        walletMenu.SetActive(true);
        serverMenu.SetActive(false);
        // The balance always comes from the signer wallet's address, even when Start displayed the
        // external account.
        decimal signerBalance = await Provider.GetBalance(CreateSigner.wallet.GetPublicAddress());
        sFuelBalance.text = signerBalance.ToString();
    }

    public void CloseWallet()
    {
        walletButton.SetActive(true);
        nftMenu.SetActive(false);
        walletMenu.SetActive(false);
        serverMenu.SetActive(true);
    }

    /// <summary>
    /// The map and wallet panels replace each other; CloseWallet hides both and brings back the
    /// server menu and wallet button.
    /// </summary>
    public void ViewMap()
    {
        nftMenu.SetActive(true);
        walletMenu.SetActive(false);
    }

    public void CloseMap()
    {
        nftMenu.SetActive(false);
        walletMenu.SetActive(true);
    }

    public void ViewOnChain()
    { 
        // Opens a block explorer page for one fixed address in the default browser.
        Application.OpenURL("https://giant-half-dual-testnet.explorer.testnet.skalenodes.com/address/0x2F065777816BBb20FD59327FDd313B72478954F7");
    }
}
