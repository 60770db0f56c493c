using UnityEngine;
using Photon.Pun;

public class SpawnPlayers : MonoBehaviourPun // Spawns Players
{
    public GameObject mage; // avatar

    //Random spawn locations for each player
    public float minX;
    public float maxX;
    public float minY;
    public float maxY;
    public float minZ;
    public float maxZ;

    //Randomizes avatar transfrom. Spawns in based on avatar spawn locations above.
    public async void Start() //async
    {
        // The one avatar prefab spawns whatever the choice.
        int characterNumber = CharacterSelectionSystem.CharacterNumber;

        // Float Random.Range includes both ends. With min equal to max, that axis is fixed.
        Vector3 playerLocation = new Vector3 (Random.Range(minX,maxX), Random.Range(minY,maxY), Random.Range(minZ,maxZ));

        switch (characterNumber)
       {
           default:
               // PhotonNetwork.Instantiate loads the prefab by name from a Resources folder.
               PhotonNetwork.Instantiate(mage.name, playerLocation, Quaternion.identity, 0);
               // Runs after the spawn, so the avatar appears without waiting for the log.
               await TransactionManager.instance.LogStat("connectPlayer");
               break;
       }
       
    }
}
