/*
 * Eight quick-chat buttons each write their number into the static ChatNumber. QuickchatSystem
 * reads that number on its owner's copy, sends the matching phrase, and the phrase RPC resets it
 * to zero. Each frame, Update mirrors QuickchatSystem's static cooldown flag. While the flag is
 * set, the status text turns red and all eight buttons are disabled, so no new number can be
 * picked until DisableChatBubble clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class UIButtons : MonoBehaviour
{
    //Quick Chat
    public Button Button1;
    public Button Button2;
    public Button Button3;
    public Button Button4;
    public Button Button5;
    public Button Button6;
    public Button Button7;
    public Button Button8;

    /// <summary>
    /// Static so QuickchatSystem can read it without a reference; 1 to 8 select a phrase, and zero
    /// means none is pending.
    /// </summary>
    public static int ChatNumber;
    public AudioSource click;

    public TextMeshProUGUI ChatStatusText;

    void Start()
    {
        ChatNumber = 0; //default will be zero
    }

    public void Update()
    {
        if(QuickchatSystem.ChatCooldownActive)
        {
            ChatStatusText.text = "COOLDOWN";
            ChatStatusText.color = Color.red;

            //Buttons are not interactable
            Button1.interactable = false;
            Button2.interactable = false;
            Button3.interactable = false;
            Button4.interactable = false;
            Button5.interactable = false;
            Button6.interactable = false;
            Button7.interactable = false;
            Button8.interactable = false;
        }
        else if(!QuickchatSystem.ChatCooldownActive)
        {
            ChatStatusText.text = "ACTIVE";
            ChatStatusText.color = Color.green;

            //Buttons are interactable
            Button1.interactable = true;
            Button2.interactable = true;
            Button3.interactable = true;
            Button4.interactable = true;
            Button5.interactable = true;
            Button6.interactable = true;
            Button7.interactable = true;
            Button8.interactable = true;
        }
    }

    /// <summary>
    /// The ChatButtonN methods differ only in the number they write, and a second click before
    /// QuickchatSystem consumes the value just overwrites it.
    /// </summary>
    public void ChatButton1() //Assign in the editor to the buttons for each picture, corresponding with the same numbers
    {
        ChatNumber = 1;
        // Clearing the selection stops the clicked button from keeping UI focus after the click.
        EventSystem.current.SetSelectedGameObject(null); //deselect button
        click.Play();

    }
    public void ChatButton2()
    {
        ChatNumber = 2;
        EventSystem.current.SetSelectedGameObject(null); //deselect button
        click.Play();

    }
    public void ChatButton3()
    {
        ChatNumber = 3;
        EventSystem.current.SetSelectedGameObject(null); //deselect button
        click.Play();

    }
    public void ChatButton4()
    {
        ChatNumber = 4;
        EventSystem.current.SetSelectedGameObject(null); //deselect button
        click.Play();

    }
    public void ChatButton5()
    {
        ChatNumber = 5;
        EventSystem.current.SetSelectedGameObject(null); //deselect button
        click.Play();

    }
    public void ChatButton6()
    {
        ChatNumber = 6;
        EventSystem.current.SetSelectedGameObject(null); //deselect button
        click.Play();

    }
    public void ChatButton7()
    {
        ChatNumber = 7;
        EventSystem.current.SetSelectedGameObject(null); //deselect button
        click.Play();

    }
    public void ChatButton8()
    {
        ChatNumber = 8;
        EventSystem.current.SetSelectedGameObject(null); //deselect button
        click.Play();

    }


}
