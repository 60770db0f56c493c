using System.IO;
using Nethereum.Hex.HexConvertors.Extensions;
using Nethereum.KeyStore;
using Nethereum.KeyStore.Model;
using Nethereum.Signer;
using UnityEngine;

/// <summary>
/// The device's signing key, kept as an encrypted keystore file per id in Application.persistentDataPath.
/// </summary>
public static class Signer
{
    static string KeyFile(string id) => Path.Combine(Application.persistentDataPath, id + ".keystore.json");

    /// <summary>
    /// Makes a new random key for id, saves it encrypted with the password and puts the password in
    /// WindowsKeystore under id. Returns false, changing nothing, if id already has a key.
    /// </summary>
    public static bool Create(string id, string password)
    {
        if (File.Exists(KeyFile(id))) return false;
        var key = EthECKey.GenerateKey();
        // Light scrypt parameters so saving and loading take milliseconds.
        var json = new KeyStoreScryptService().EncryptAndGenerateKeyStoreAsJson(
            password, key.GetPrivateKeyAsBytes(), key.GetPublicAddress(), new ScryptParams { Dklen = 32, N = 1024, R = 8, P = 1 });
        File.WriteAllText(KeyFile(id), json);
        WindowsKeystore.SetStringInKeystore(id, password);
        return true;
    }

    /// <summary>The private key (0x hex) of id, or null if there is none or the password is wrong.</summary>
    public static string Load(string id, string password)
    {
        try
        {
            return new KeyStoreService().DecryptKeyStoreFromJson(password, File.ReadAllText(KeyFile(id))).ToHex(true);
        }
        catch
        {
            return null;
        }
    }
}
