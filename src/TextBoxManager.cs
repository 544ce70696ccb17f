using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dialogue box. It shows one line of textLines at a time, and a click or Return advances one line.
/// Past endAtLine it closes and re-enables every "Button"-tagged button.
/// </summary>
public class TextBoxManager : MonoBehaviour
{
    public GameObject textBox;
    public Text theText;

    public TextAsset textFile;
    public string[] textLines;

    public int currentLine;
    public int endAtLine;

    public PlayerController player;

    public bool isActive;
    public bool stopPlayerMovement;

    //Buttons
    public GameObject[] objs; // Each button is tagged as "Button", and this object finds all tags sharing the same name

    private HUDMenu headsUpMenu;

    // Start is called before the first frame update
    void Start()
    {
        //Find what's needed.
        player = FindObjectOfType<PlayerController>();
        headsUpMenu = FindObjectOfType<HUDMenu>();

        // Text logic

        if (textFile != null)
        {
            // The text is split on '\n' only. CRLF files keep a trailing '\r' on each line, and a
            // trailing newline adds an empty last line.
            textLines = (textFile.text.Split('\n'));
        }

        // Zero means "run to the end": 5 lines give endAtLine 4. So 0 cannot be used to stop after
        // the first line.
        if (endAtLine == 0)
        {
            endAtLine = textLines.Length - 1;
        }

        if (isActive)
        {
            EnableTextBox();
        }
        else
        {
            DisableTextBox();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!isActive)
        {
            return;
        }

        // What happens to the textbox called, so long as it exists

        theText.text = textLines[currentLine];

        // These two if evaluations use the left mouse button and return key as press events
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            currentLine += 1;
        }

        // A click and a Return in the same frame advance two lines.
        if (Input.GetKeyDown(KeyCode.Return))
        {
            currentLine += 1;
        }
        
        // This if evaluation deactivates the text box and allows the player to move when the textbox has finished
        if (currentLine > endAtLine)
        {
            DisableTextBox();
            ActivateAllButtons();

        }

        // This ensures that the text state doesn't act when other stats are activated -> this is because press events clear text
        if (headsUpMenu.communicationsOn == true)
        {
            DeactivateAllButtons();
        }
    }

    // The boolean evaluations that move event handlers to states that allower players to move or read
    // This evaluates when a textbox is triggered, when the REPLY is used, or when it simply ends
    public void EnableTextBox()
    {
        Debug.Log("Text enabled");
        textBox.SetActive(true);
        isActive = true;

        if (stopPlayerMovement == true)
        {
            player.canMove = false;
        }
        
    }

    public void DisableTextBox()
    {
        textBox.SetActive(false);
        isActive = false;
        // Always frees the player, including the call from Start when the box begins inactive.
        player.canMove = true;
    }

    public void ReloadScript(TextAsset theText)
    {
        // Only the lines are replaced; currentLine and endAtLine keep their old values.
        if (theText != null)
        {
            textLines = (theText.text.Split('\n'));
        }
    }

    // This function deactivates all the buttons inside of the dialogue menu / transition menu
    public void DeactivateAllButtons()
    {

        // Only active objects are found. Every tagged object needs a Button component, or the
        // interactable assignment throws.
        objs = GameObject.FindGameObjectsWithTag("Button"); //Tag button to test

        // Tests all value that are tagged "Button"

        foreach (GameObject obj in objs)
        {
            Debug.Log("I'm being called.");

            // Searches for each button and sets "interactable to false", meaning the button is no longer functional

            obj.GetComponent<Button>().interactable = false;

        }
    }

    // Same as above, but reversed -> set interactable to true
    public void ActivateAllButtons()
    {
        objs = GameObject.FindGameObjectsWithTag("Button");


        foreach (GameObject obj in objs)
        {
            Debug.Log("I'm being called.");
            obj.GetComponent<Button>().interactable = true;
        }
    }

}
