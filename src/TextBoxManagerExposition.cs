/*
 * Shows a text asset's lines one at a time in a dialogue box, advancing on a left click or Return,
 * and locks player movement while shown if stopPlayerMovement is set. Start disables every object
 * tagged "Button", and they become interactable again only once Update passes endAtLine; while the
 * HUD's communicationsOn is true they are disabled again each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextBoxManagerExposition : MonoBehaviour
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
    public GameObject[] objs;

    private HUDMenu headsUpMenu;

    // Start is called before the first frame update
    void Start()
    {
        //Find what's needed.
        player = FindObjectOfType<PlayerController>();
        headsUpMenu = FindObjectOfType<HUDMenu>();
        DeactivateAllButtons();

        if (textFile != null)
        {
            textLines = (textFile.text.Split('\n'));
        }

        if (endAtLine == 0)
        {
            // An endAtLine of 0 means run to the last line: text split into 5 lines gives 4. A
            // trailing newline adds an empty final line.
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

        // The line is shown before the increments, so the press on line endAtLine closes the box
        // before the out-of-range index is read; a click and Return in one frame skip a line.
        theText.text = textLines[currentLine];

        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            currentLine += 1;
        }

        if (Input.GetKeyDown(KeyCode.Return))
        {
            currentLine += 1;
        }

        if (currentLine > endAtLine)
        {
            DisableTextBox();
            ActivateAllButtons();

        }

        if (headsUpMenu.communicationsOn == true)
        {
            DeactivateAllButtons();
        }
    }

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
        // Movement is restored whether or not stopPlayerMovement locked it.
        player.canMove = true;
    }

    public void ReloadScript(TextAsset theText)
    {
        if (theText != null)
        {
            // currentLine and endAtLine are kept, so a shorter script can leave them past its end.
            textLines = (theText.text.Split('\n'));
        }
    }

    public void DeactivateAllButtons()
    {
        objs = GameObject.FindGameObjectsWithTag("Button"); //Tag button to test

        

        foreach (GameObject obj in objs)
        {
            Debug.Log("I'm being called.");
            obj.GetComponent<Button>().interactable = false;

        }
    }

    // Same as above, but reversed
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
