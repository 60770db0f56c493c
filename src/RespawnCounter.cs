/*
 * Shows the static respawnCount on two labels every frame, the second with a suffix: a count of 3
 * reads 3 and 3 WHOOPSIES. Start resets the count to zero.
 */
using Photon.Pun;
using TMPro;
using UnityEngine;

public class RespawnCounter : MonoBehaviour
{
    public TextMeshProUGUI respawnCountText;
    public TextMeshPro finalWhoopsieCount;

    public static int respawnCount;

    private void Start()
    {
        respawnCountText.text = "";
        respawnCount = 0;
    }

    private void Update()
    {
        string countText = respawnCount.ToString();
        respawnCountText.text = countText;
        finalWhoopsieCount.text = countText + " WHOOPSIES";
    }
}
