/*
 * Gets a player's account either by WalletConnect QR pairing or from a stored built-in signer
 * address, then checks whether it holds token 1 of the map contract. An owner goes straight to the
 * "ConnectToMaster" scene. Otherwise the mint panel is shown, a "mint" transaction is sent, and
 * the scene loads only when its status is "Success". The four panel objects are switched in step
 * with this flow, and the static usingWalletConnect flag records which path was taken.
 */
using System.Numerics;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class ConnectWallet : MonoBehaviour
{
    public RawImage qrCode;
    public SmartContract avaxContract;
    public WalletConnect walletConnect;
    public ERC1155 mapContract;
    public GameObject checkObject;
    public GameObject walletConnectObject;
    public GameObject mintObject;
    public GameObject statusObject;
    public Button signerButton;

    /// <summary>
    /// Being static, it keeps its value across the scene change. Only an authenticated
    /// WalletConnect account sets it true.
    /// </summary>
    public static bool usingWalletConnect;

    private void Awake()
    {
        mapContract = new ERC1155(ContractManager.avaxAddress);
        avaxContract = new SmartContract(ContractManager.avaxAddress, ContractManager.avaxABI, CreateSigner.wallet);
        walletConnect = new WalletConnect(new string[] { "1" });
    }
    void Start ()
    {
        ConnectToDesktop();
        // ConnectToDesktop returns at its first await, so this reset runs while pairing is still
        // pending.
        usingWalletConnect = false;
    }

    public async void ConnectToDesktop()
    {
        var uri = await walletConnect.Initialize();
        qrCode.texture = await walletConnect.GenerateQRCodeImage(uri);
        // If the account comes back null, the pairing panel stays up and nothing else happens.
        var account = await walletConnect.AwaitAuthentication();

        if (account != null)
        {
            // Turns off the built-in signer button once a WalletConnect account is in use.
            signerButton.interactable = false;

            PlayerPrefs.SetString("WalletConnectAccount", account);
            walletConnectObject.SetActive(false);
            checkObject.SetActive(true);

            var hasMap = await CheckForMap(account);
            Debug.Log("Owns Map: " + hasMap);
            if (hasMap == true)
            {
                usingWalletConnect = true;
                LoadNextScene();
                return;
            }

            usingWalletConnect = true;
            checkObject.SetActive(false);
            mintObject.SetActive(true);
            MintMap(account);
        }
    }

    public async void UseBuiltInWallet()
    {
        usingWalletConnect = false;
        walletConnectObject.SetActive(false);
        checkObject.SetActive(true);

        var account = PlayerPrefs.GetString("SignerAddress");
        
        if (await CheckForMap(account) == true)
        {
            LoadNextScene();
            return;
        }

        checkObject.SetActive(false);
        mintObject.SetActive(true);
        MintMap(account);
    }

    public async Task<bool> CheckForMap(string address)
    {
        // Any positive balance of token 1 counts as ownership; for example, a balance of 2 returns
        // true.
        var balance = await mapContract.BalanceOf(address, 1);
        if (balance > 0)
            return true;
        return false;
    }

    public async void MintMap(string address)
    {
        Debug.Log(address);
        try
        {
            // If this call or the status check throws, the error is only logged, and whichever
            // panel is showing stays visible.
            var hash = await avaxContract.SendTransaction("mint", null, null, null, address);
            Debug.Log("Transaction hash: " + hash);

            mintObject.SetActive(false);
            statusObject.SetActive(true);

            var status = await Provider.GetTransactionStatus(hash);
            // Any status other than "Success" logs a message and leaves the player on this scene.
            if (status == "Success")
            {
                LoadNextScene();
                return;
            }

            Debug.Log("Something went wrong!");
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex);
        }
    }

    public void LoadNextScene()
    {
        // The name must match a scene included in the build settings.
        SceneManager.LoadScene("ConnectToMaster");
    }
}
