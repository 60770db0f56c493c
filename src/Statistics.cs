/*
 * Refreshes four world-space counters from the game contract. One second after start and then
 * every ten seconds, it reads the key, chest, weapon and player totals through TransactionManager
 * and writes them to the labels.
 */
using System;
using TMPro;
using UnityEngine;

public class Statistics : MonoBehaviour
{
    public TextMeshPro keysText;
    public TextMeshPro chestsText;
    public TextMeshPro playersText;
    public TextMeshPro itemsText;

    private void Start()
    {
        InvokeRepeating("UpdateData", 1f, 10f);
    }

    public async void UpdateData()
    {
        Debug.Log("Updating Data");
        // The four reads run one after another, and no label changes until all of them have
        // returned.
        var numKeys = await TransactionManager.instance.GetStat("totalKeysCollected");
        var numChests = await TransactionManager.instance.GetStat("totalChestsUnlocked");
        var numWeapons = await TransactionManager.instance.GetStat("totalWeaponsPickedUp");
        var numPlayers = await TransactionManager.instance.GetStat("totalPlayersConnected");

        keysText.text = numKeys.ToString();
        chestsText.text = numChests.ToString();
        playersText.text = numPlayers.ToString();
        itemsText.text = numWeapons.ToString();
    }
}
