/*
 * Stores a chain ID and RPC endpoint as an editor-creatable asset.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ChainData", menuName = "ScriptableObjects/ChainData", order = 1)]
public class ChainData : ScriptableObject
{
    public string chainID;
    public string chainRPC;
}
