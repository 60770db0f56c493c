/*
 * Holds WalletConnect listing fields plus a package name as an asset created from the editor's
 * ScriptableObjects menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "WalletConnectData", menuName = "ScriptableObjects/WalletConnectData", order = 2)]
public class WalletConnectData : ScriptableObject
{
    public string WC_ID;
    public string WC_Description;
    public string WC_Name;
    public string WC_URL;
    public string packageName;
}
