using UnityEngine;
using Photon.Pun;
using Photon.Realtime;
using TMPro;

/// <summary>
/// Shows a banner when another player enters or leaves the room. Photon does not raise these events
/// for the local player.
/// </summary>
public class DisplayPlayerActivity : MonoBehaviourPunCallbacks
{
    public TextMeshProUGUI activityText;
    public GameObject activityBanner;
    public bool removeNotification;

    public void Start()
    {
        activityText.text = ""; //Remove text on start
        activityBanner.SetActive(false);
        removeNotification = true; //Disable notification banner on start
    }

    public override void OnPlayerEnteredRoom(Player newPlayer)
    {
        removeNotification = false;
        activityBanner.SetActive(true);
        activityText.text = " A GUEST HAS ENTERED THE WORLD ";
        // A new event cancels the earlier timer, so each notice shows for its full time.
        CancelInvoke("HideObjects");
        Invoke("HideObjects",2f); //will run method after two seconds
    }
    public override void OnPlayerLeftRoom(Player otherPlayer)
    {
        removeNotification = false; //Reset notification
        activityBanner.SetActive(true);
        activityText.text = " A GUEST HAS LEFT THE WORLD ";
        CancelInvoke("HideObjects");
        Invoke("HideObjects",4f); //will run method after four seconds
    }

    public void Update()
    {
        if(removeNotification == false)
        {
            activityBanner.SetActive(true);
            return;
        }
        if(removeNotification == true)
        {
            activityBanner.SetActive(false);
        }
    }

    /// <summary>
    /// Called by name through Invoke, so renaming it silently breaks both timers.
    /// </summary>
    public void HideObjects() //invoked method to switch notification banner on/off
    {
        removeNotification = true;
    }



}
