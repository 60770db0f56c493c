using UnityEngine;
using Photon.Pun;
using Photon.Realtime;


public class TriggerNote : MonoBehaviour
{
    public static TriggerNote instance;

    public GameObject[] noteMessages;

    void Awake()
    {
        // If several exist, the last one to run Awake is the instance.
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // All notes start hidden. A null array element throws here.
        foreach(GameObject notes in noteMessages)
        {
            notes.SetActive(false);
        }
    }
}
