using UnityEngine;

/// <summary>
/// Sleep prompt. Standing in the trigger arms waitForPress, and Return then shows the sleep choice;
/// toSleep applies the rest.
/// </summary>
public class Sleep : MonoBehaviour
{
    public MenuStates currentstate;                     // Changes status of the sleep menu

    public GameObject noMenu;                           // Defines object to not be displayed 
    public GameObject sleepChoice;                      // Defines object to be displayed, Choice=YES

    private Health health;
    private Healing healing;
    private HUDMenu headsUpMenu;

    public PlayerController player;
    public CameraController camera;

    private bool sleep;                                 // Allows for the player to enter sleep state

    public bool stopPlayerMovement;                     // If true, then player stops walking
    public bool requireButtonPress;                     // If true, this object requires a button to be pressed in order to be "used"
    private bool waitForPress;                          // If true, the setting of requireButtonPress = true, then counter is triggered to ready the button press

    public enum MenuStates
    {
        // Two states -> but can be extended
        None,
        Sleep,
    }

    /// <summary>
    /// Starts at 730 and drops by one on each toSleep call.
    /// </summary>
    public int dayCounter = 730;

    public void Start()
    {
        // Startup game pages
        player = FindObjectOfType<PlayerController>();
        camera = FindObjectOfType<CameraController>();
        health = FindObjectOfType<Health>();
        healing = FindObjectOfType<Healing>();
        headsUpMenu = FindObjectOfType<HUDMenu>();
        currentstate = MenuStates.None;
    }

    public void Update()
    {
        // Handles what the menu will currently be showing -> no menu, or Sleep menu only
        switch (currentstate)
        {
            case (MenuStates.None):

                noMenu.SetActive(true);
                sleepChoice.SetActive(false);

                break;

            case (MenuStates.Sleep):

                noMenu.SetActive(false);
                sleepChoice.SetActive(true);

                break;
        }

        // Checks if the player has pressed the Return system and can currently activate the sleep state
        if (waitForPress == true && Input.GetKeyDown(KeyCode.Return))
        {
            sleep = true;
            Debug.Log("Sleep in");
            currentstate = MenuStates.Sleep;

            if (stopPlayerMovement == true)
            {
                player.canMove = false;
            }
        }
        else
        {
            // waitForPress is not cleared here; it stays set while the player remains inside the
            // trigger.
            sleep = false;
            return;
        }

        // Means no accidental calls by the player
        // If the communications state is on, and trigger is asking to sleep, the sleep state is immediately exited back to MenuStates = None
        if (headsUpMenu.communicationsOn == true)
        {
            exitSleep();
        }
    }

    public void exitSleep() // Function that resets the menu state back the base case
    {
        

        // Always frees the player, even when stopPlayerMovement is false.
        currentstate = MenuStates.None;

        // Allows the player to move
        player.canMove = true;
    }

    public void toSleep() // Function that restes the player's stats and adjusts the day counter
    {
        dayCounter -= 1;

        // Each gain is capped at the remaining headroom: health 50 of a max of 100 gains min(50,
        // 75) = 50.
        health.currentHealth += Mathf.Min(health.maxHealth - health.currentHealth, 75);             // Values to update and keep health, fatigue...
        health.currentFatigue += Mathf.Min(health.maxFatigue - health.currentFatigue, 100);         // as appropriate, on restest
        health.currentSanity += Mathf.Min(health.maxSanity - health.currentSanity, 50);
        // Thirst and hunger drop by at most their current value, so they never go below zero: a
        // thirst of 20 becomes 0, not -10.
        health.currentThirst -= Mathf.Min(health.currentThirst, 30);
        health.currentHunger -= Mathf.Min(health.currentHunger, 30);

        // The counters are set to these values, not added to.
        healing.foodCounter = 3;
        healing.waterCounter = 6;

    }
    // These scripts check when the player is close to the button for the trigger activate it, allowing for the sleep state to be used
    // when the trigger is near, and into sleep state when they select the Sleep state

    private void OnTriggerStay2D(Collider2D _collision)
    {
        // The test is an exact object-name match, so renaming that object stops the trigger.
        // waitForPress is armed only when requireButtonPress is set.
        if (_collision.name == "$Christine_1_0 (1)")
        {
            Debug.Log("I'm triggering");

            if (requireButtonPress == true)
            {
                waitForPress = true;
                return;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D _collision)
    {
        // Leaving only disarms the press; a sleep choice that is already showing stays open.
        if (_collision.name == "$Christine_1_0 (1)")
        {
            waitForPress = false;
        }
    }
}
