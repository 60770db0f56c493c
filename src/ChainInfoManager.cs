/*
 * Holds a fixed table of network entries keyed by display name, which the static constructor fills
 * once before the class is first used. Each entry pairs the name with a chain ID string, an RPC
 * endpoint and a symbol string. Callers read entries through ChainDictionary. Its private setter
 * stops outside code from swapping the map, but the map's contents and the entries' fields can
 * still be changed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class ChainInfoManager
{

    public static Dictionary<string, ChainInfo> ChainDictionary { get; private set; }

    // Static constructor
    static ChainInfoManager()
    {
        ChainDictionary = new Dictionary<string, ChainInfo>();
        
        // Each key repeats its entry's name field, so a lookup by name returns the entry for that
        // same name. Assigning through the indexer means a repeated key overwrites the earlier
        // entry rather than throwing.
        ChainDictionary["SKALE Calypso Testnet"] = new ChainInfo("SKALE Calypso Testnet", "974399131", "https://testnet.skalenodes.com/v1/giant-half-dual-testnet", "sFUEL");
        ChainDictionary["SKALE Calypso Mainnet"] = new ChainInfo("SKALE Calypso Mainnet", "1564830818", "https://mainnet.skalenodes.com/v1/honorable-steel-rasalhague", "sFUEL");
        ChainDictionary["SKALE Europa Testnet"] = new ChainInfo("SKALE Europa Testnet", "1444673419", "https://testnet.skalenodes.com/v1/juicy-low-small-testnet", "sFUEL");
        ChainDictionary["SKALE Europa Mainnet"] = new ChainInfo("SKALE Europa Mainnet", "2046399126", "https://mainnet.skalenodes.com/v1/elated-tan-skat", "sFUEL");
        ChainDictionary["SKALE Nebula Testnet"] = new ChainInfo("SKALE Nebula Testnet", "37084624",  "https://testnet.skalenodes.com/v1/lanky-ill-funny-testnet", "sFUEL");
        ChainDictionary["SKALE Nebula Mainnet"] = new ChainInfo("SKALE Nebula Mainnet", "1482601649", "https://mainnet.skalenodes.com/v1/green-giddy-denebola", "sFUEL");
        ChainDictionary["SKALE Titan Testnet"] = new ChainInfo("SKALE Titan Testnet", "1020352220", "https://testnet.skalenodes.com/v1/aware-fake-trim-testnet", "sFUEL");
        ChainDictionary["SKALE Titan Mainnet"] = new ChainInfo("SKALE Titan Mainnet", "1350216234", "https://mainnet.skalenodes.com/v1/parallel-stormy-spica", "sFUEL");
    }

    [System.Serializable]
    public class ChainInfo
    {
        public string name;
        public string chainID;
        public string chainRPC;
        public string chainSymbol;

        /// <summary>
        /// Chain IDs stay strings here, as in ChainData, rather than parsed numbers.
        /// </summary>
        public ChainInfo(string name, string chainID, string chainRPC, string chainSymbol)
        {
            this.name = name;
            this.chainID = chainID;
            this.chainRPC = chainRPC;
            this.chainSymbol = chainSymbol;
        }

    }

}
