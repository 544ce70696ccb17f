using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Trigger zone. A player entering opens the dialogue, and with requireButtonPress set, Return
/// loads LevelToLoad.
/// </summary>
public class ExitVehicle : MonoBehaviour
{
    public int LevelToLoad; //Defines which scene is being loaded in

    public TextBoxManager theTextBox;

    private bool waitForPress;      // Boolean value that allows for a transition scene to wait until the press event happens

    public bool requireButtonPress; // Boolean value that requires a passed in button to be pressed


    // Start is called before the first frame update
    void Start()
    {
        // Takes the first TextBoxManager found. If the scene has several, which one is used is not
        // specified.
        theTextBox = FindObjectOfType<TextBoxManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Event initiates when the button click event is registered, which opens the level based on the correct scene index
        if (waitForPress == true && Input.GetKeyDown(KeyCode.Return))
        {
            Debug.Log("Button triggered.");
            // Loads by build index; the change completes on the next frame.
            SceneManager.LoadScene(LevelToLoad);
        }
    }

    // Certain collider happens, this function fires
    private void OnTriggerEnter2D(Collider2D _collision)
    {
        Debug.Log("Entering Trigger area.");

        // Event handler checks that it is a player contact, then triggers the text manager to starting rolling so the player can hear the dialogue
        if (_collision.CompareTag("Player")) 
        {
            theTextBox.EnableTextBox();
        }

        // Case that manages allowing the requirebutton object to be triggered within the button function above
        if (requireButtonPress == true && _collision.CompareTag("Player"))
        {
            waitForPress = true;
            return;
        }
        
        
    }

    // If the player exits the trigger area, this fires, and it sets waitForPress back to false, reprenting the button press is no longer needed to change the scenes
    // and restes the collider to an inactive state

    private void OnTriggerExit2D(Collider2D _collision)
    {
        // Only the player leaving closes the dialogue and disarms the press.
        if (_collision.CompareTag("Player"))
        {
            theTextBox.DisableTextBox();
            waitForPress = false;
        }
    }
}
