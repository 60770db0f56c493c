/*
 * Drives a twelve-entry character picker. Each UI button calls one of the CharN handlers, which
 * stores the choice in the static CharacterNumber, writes the description and plays a click.
 * Update then redraws every entry label each frame from that number, so only the chosen entry
 * reads active and the confirmation line names it. Because CharacterNumber is static, other
 * scripts can read the choice, and Start resets it to zero whenever this screen loads.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CharacterSelectionSystem : MonoBehaviour
{
	/// <summary>
	/// Selected character, 1 to 12. A value of 0 means nothing is picked yet, and none of the
	/// handlers or Update branches act on it.
	/// </summary>
	public static int CharacterNumber;

	/// <summary>
	/// Confirmation line; only Update writes it, and only while a character is selected.
	/// </summary>
	public TextMeshProUGUI charconfirmationText;

	public AudioSource click;

    /// <summary>
    /// Per-entry labels, numbered to match CharacterNumber. Each one must be assigned in the
    /// Inspector, since Update writes to every one of them each frame.
    /// </summary>
    public TextMeshProUGUI activeTextChar_1;
	public TextMeshProUGUI activeTextChar_2;
    public TextMeshProUGUI activeTextChar_3;
	public TextMeshProUGUI activeTextChar_4;
    public TextMeshProUGUI activeTextChar_5;
	public TextMeshProUGUI activeTextChar_6;
	public TextMeshProUGUI activeTextChar_7;
	public TextMeshProUGUI activeTextChar_8;
	public TextMeshProUGUI activeTextChar_9;
	public TextMeshProUGUI activeTextChar_10;
	public TextMeshProUGUI activeTextChar_11;
	public TextMeshProUGUI activeTextChar_12;

	/// <summary>
	/// Shows the blurb of the last character clicked. Nothing here clears it, so it keeps that text
	/// until another character is chosen.
	/// </summary>
	public TextMeshProUGUI descriptionText;

	public GameObject CharselectionScreen;
	public GameObject MainMenu;

    void Start()
    {
        // Resets the shared choice each time this screen loads, so a pick from an earlier visit
        // does not show as active.
        CharacterNumber = 0;
    }

	// Update is called once per frame
	void Update()
	{
		// Each of the twelve blocks below sets its label to active only when CharacterNumber
		// matches and clears it otherwise, so picking 3 after 1 clears entry 1 on the next frame.
		// The confirmation line is written only inside a matching branch, so with CharacterNumber
		// at 0 it keeps whatever text it had.
		if (CharacterNumber == 1)
        {
			activeTextChar_1.text = "active";
			charconfirmationText.text = "DJAY : ACTIVE";
        }
        else{
			activeTextChar_1.text = "";
		}

        if (CharacterNumber == 2)
        {
			activeTextChar_2.text = "active";
			charconfirmationText.text = "DFRAG : ACTIVE";
		}
		else{
			activeTextChar_2.text = "";
		}

        if (CharacterNumber == 3)
        {
			activeTextChar_3.text = "active";
			charconfirmationText.text = "B.HOLDER SHUTTLE : ACTIVE";
		}
		else{
			activeTextChar_3.text = "";
		}

		if (CharacterNumber == 4)
		{
			activeTextChar_4.text = "active";
			charconfirmationText.text = "DCOY : ACTIVE";
		}
		else{
			activeTextChar_4.text = "";
		}

		if (CharacterNumber == 5)
		{
			activeTextChar_5.text = "active";
			charconfirmationText.text = "DPLANE : ACTIVE";
		}
		else{
			activeTextChar_5.text = "";
		}

		if (CharacterNumber == 6)
		{
			activeTextChar_6.text = "active";
			charconfirmationText.text = "BABUSHKA : ACTIVE";
		}
		else{
			activeTextChar_6.text = "";
		}

		if (CharacterNumber == 7)
		{
			activeTextChar_7.text = "active";
			charconfirmationText.text = "PANDA : ACTIVE";
		}
		else{
			activeTextChar_7.text = "";
		}

		if (CharacterNumber == 8)
		{
			activeTextChar_8.text = "active";
			charconfirmationText.text = "DFRAG : ACTIVE";
		}
		else{
			activeTextChar_8.text = "";
		}

		if (CharacterNumber == 9)
		{
			activeTextChar_9.text = "active";
			charconfirmationText.text = "MARIPOSA : ACTIVE";
		}
		else{
			activeTextChar_9.text = "";
		}

        if (CharacterNumber == 10)
        {
			activeTextChar_10.text = "active";
			charconfirmationText.text = "MR.BUBBLES : ACTIVE";
		}
		else{
			activeTextChar_10.text = "";
		}

		if (CharacterNumber == 11)
        {
			activeTextChar_11.text = "active";
			charconfirmationText.text = "GHOST BEAN : ACTIVE";
		}
		else{
			activeTextChar_11.text = "";
		}

		if (CharacterNumber == 12)
        {
			activeTextChar_12.text = "active";
			charconfirmationText.text = "THE GOMP : ACTIVE";
		}
		else{
			activeTextChar_12.text = "";
		}
	}

	/// <summary>
	/// Button handlers: each one stores its number, sets its own label at once rather than waiting
	/// for the next Update, fills the description and plays the click sound. The other labels are
	/// cleared by Update, not here.
	/// </summary>
	public void Char1()
    {
		CharacterNumber = 1;
		activeTextChar_1.text = "active";
        descriptionText.text = "The leader of the beans, Djay is the smartest and most sensible out of them all.";
		click.Play();
    }
    public void Char2()
    {
        CharacterNumber = 2;
		activeTextChar_2.text = "active";
        descriptionText.text = "Legend has it, that he makes a really good cheese toastie.";
		click.Play();
    }
    public void Char3()
    {
        CharacterNumber = 3;
		activeTextChar_3.text = "active";
        descriptionText.text = "Looks can be deceitful. These little ships are the ultimate form of what once was the human race. Having substituted their bodies and all their limitations with tech, only one eye was preserved, for the purpose of observing digital art for all eternity. \n \n Artist: Orbit_Crafter";
		click.Play();
    }
    public void Char4()
    {
        CharacterNumber = 4;
		activeTextChar_4.text = "active";
        descriptionText.text = "Dcoy never really knows where he is, but he sure knows what he is... We think.";
		click.Play();
    }
    public void Char5()
    {
        CharacterNumber = 5;
		activeTextChar_5.text = "active";
        descriptionText.text = "Dplane is just an average bean. If you wanted average in physical form - This would be it.";
		click.Play();
    }
    public void Char6()
    {
        CharacterNumber = 6;
		activeTextChar_6.text = "active";
        descriptionText.text = "Mama babushka sees and knows everything! \n \n Artist: Maple_Ink";
		click.Play();
    }
    public void Char7()
    {
        CharacterNumber = 7;
		activeTextChar_7.text = "active";
        descriptionText.text = "Lazy and doesn’t care for much. (Still advisable to stay clear and whatever you do, do not cross the panda). \n \n Artist: Bramblefox";
		click.Play();
    }
    public void Char8()
    {
        CharacterNumber = 8;
		activeTextChar_8.text = "active";
        descriptionText.text = "We're never really sure if Dfrag is just really happy or actually carrying a concerning amount of MDM.. ermm.. Vitamin Gummies.";
		click.Play();
    }
    public void Char9()
    {
        CharacterNumber = 9;
		activeTextChar_9.text = "active";
        descriptionText.text = "The fairy princess leaves a trail of sparkle everywhere she goes whilst her beauty attracts anyone lucky enough to spot her. \n \n Artist: Sable / voxelmoth";
		click.Play();
    }
    public void Char10()
    {
        CharacterNumber = 10;
		activeTextChar_10.text = "active";
        descriptionText.text = "Legend has it that Mr.Bubbles fell into a fish tank, filled with fish! Strange right? \n \n Artist: quillwave";
		click.Play();
    }
    public void Char11()
    {
        CharacterNumber = 11;
		activeTextChar_11.text = "active";
        descriptionText.text = "Even before Ghost Bean kicked the bucket, people always said they were able to see right through him. \n \n Artist: dunelight";
		click.Play();
    }
    public void Char12()
    {
        CharacterNumber = 12;
		activeTextChar_12.text = "active";
        descriptionText.text = "Will do anything for a piece of juicy ’n crisp flamingo leg. \n \n Artist: bramblefox";
		click.Play();
    }
	/// <summary>
	/// Returns to the main menu by swapping panel visibility. CharacterNumber is left as is, so the
	/// choice carries over.
	/// </summary>
	public void backToMenu()
    {
        MainMenu.SetActive(true);
        CharselectionScreen.SetActive(false);
		click.Play();
    }
}
