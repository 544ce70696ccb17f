using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent HUD menu state machine. Update re-applies the panel for currentstate every frame, so
/// assigning currentstate is enough to switch panels. Each menu method sets healingSleep,
/// currentstate and communicationsOn together.
/// </summary>
public class HUDMenu : MonoBehaviour
{
    /// <summary>
    /// Public so it shows in the inspector, but Awake always resets it to None.
    /// </summary>
    public MenuStates currentstate;

    //Declare variables for states that produce an onscreen object
    public GameObject emptyMenu;
    public GameObject mMenu;
    public GameObject optionsMenu;
    public GameObject mapMenu;
    public GameObject communicationMenu;
    public GameObject resourceMenu;
    public GameObject conservationMenu;
    public GameObject settingsMenu;
    public GameObject saveMenu;

    //If true, this stops the player from moving while the Options state is on
    public PlayerController player;
    public bool stopPlayerMovement;
    public bool communicationsOn;
    public CameraController camera;
    public Health health;

    /// <summary>
    /// True while any menu opened by these methods is showing. Update then keeps the Healing and
    /// Sleep components disabled until noMenu clears it.
    /// </summary>
    private bool healingSleep;

    private Healing restore;
    private Sleep rested;

    public enum MenuStates
    {
        None,
        Options,
        Map,
        Communication,
        Resources,
        Conservation,
        Settings,
        Save,
        M_Menu,
    }

    // Start is called before the first frame update
    void Awake()
    {
        DontDestroyOnLoad(gameObject); //Saves the HUD menu when we change scenes
        // These lookups run when this object wakes, and again in Update once a later scene has a
        // new player. A PlayerController, CameraController, Health, Healing and Sleep must exist
        // then, because Update and the button methods dereference them.
        player = FindObjectOfType<PlayerController>();
        camera = FindObjectOfType<CameraController>();
        health = FindObjectOfType<Health>();
        restore = FindObjectOfType<Healing>();
        rested = FindObjectOfType<Sleep>();

        //Default state of the Menu state machine
        currentstate = MenuStates.None;
    }

    // Update is called once per frame
    void Update()
    {
        // This object outlives its scene, so the destroyed player and stats give way to the next
        // scene's.
        if (!player && FindObjectOfType<PlayerController>())
        {
            player = FindObjectOfType<PlayerController>();
            camera = FindObjectOfType<CameraController>();
            health = FindObjectOfType<Health>();
            restore = FindObjectOfType<Healing>();
            rested = FindObjectOfType<Sleep>();
        }

        // Assigning different states to the menu
        switch (currentstate)
        {
            // Finite-state machine, where None is the base case
            // Handles what the player's perspective / HUD will show depending on state
            case (MenuStates.None):

                // Every case turns on exactly one panel and turns off the other eight. All nine
                // GameObject fields must be assigned. A new menu has to be added to every case.
                emptyMenu.SetActive(true);
                optionsMenu.SetActive(false);
                settingsMenu.SetActive(false);
                mapMenu.SetActive(false);
                saveMenu.SetActive(false);
                mMenu.SetActive(false);
                communicationMenu.SetActive(false);
                resourceMenu.SetActive(false);
                conservationMenu.SetActive(false);

                break;

            // Changes state to Options, and displays the cooresponding menu
            case (MenuStates.Options):

                optionsMenu.SetActive(true);
                emptyMenu.SetActive(false);
                settingsMenu.SetActive(false);
                mapMenu.SetActive(false);
                saveMenu.SetActive(false);
                mMenu.SetActive(false);
                communicationMenu.SetActive(false);
                resourceMenu.SetActive(false);
                conservationMenu.SetActive(false);

                break;

            // Changes state to Map, and displays the cooresponding menu
            case (MenuStates.Map):

                mapMenu.SetActive(true);
                emptyMenu.SetActive(false);
                optionsMenu.SetActive(false);
                settingsMenu.SetActive(false);
                saveMenu.SetActive(false);
                mMenu.SetActive(false);
                communicationMenu.SetActive(false);
                resourceMenu.SetActive(false);
                conservationMenu.SetActive(false);

                break;

            // Changes state to Communication, and displays the cooresponding menu
            case (MenuStates.Communication):

                communicationMenu.SetActive(true);
                emptyMenu.SetActive(false);
                optionsMenu.SetActive(false);
                settingsMenu.SetActive(false);
                mapMenu.SetActive(false);
                saveMenu.SetActive(false);
                mMenu.SetActive(false);
                resourceMenu.SetActive(false);
                conservationMenu.SetActive(false);

                break;

            // Changes state to Resources, and displays the cooresponding menu
            case (MenuStates.Resources):

                resourceMenu.SetActive(true);
                emptyMenu.SetActive(false);
                optionsMenu.SetActive(false);
                settingsMenu.SetActive(false);
                mapMenu.SetActive(false);
                saveMenu.SetActive(false);
                mMenu.SetActive(false);
                communicationMenu.SetActive(false);
                conservationMenu.SetActive(false);

                break;

            // Changes state to Conservation, and displays the cooresponding menu
            case (MenuStates.Conservation):

                conservationMenu.SetActive(true);
                emptyMenu.SetActive(false);
                optionsMenu.SetActive(false);
                settingsMenu.SetActive(false);
                mapMenu.SetActive(false);
                saveMenu.SetActive(false);
                mMenu.SetActive(false);
                communicationMenu.SetActive(false);
                resourceMenu.SetActive(false);

                break;

            // Changes state to Settings, and displays the cooresponding menu
            case (MenuStates.Settings):

                settingsMenu.SetActive(true);
                emptyMenu.SetActive(false);
                optionsMenu.SetActive(false);
                settingsMenu.SetActive(true);
                mapMenu.SetActive(false);
                saveMenu.SetActive(false);
                mMenu.SetActive(false);
                communicationMenu.SetActive(false);
                resourceMenu.SetActive(false);
                conservationMenu.SetActive(false);

                break;

            // Changes state to M_Menu, and displays the cooresponding menu
            case (MenuStates.M_Menu):

                mMenu.SetActive(true);
                emptyMenu.SetActive(false);
                optionsMenu.SetActive(false);
                settingsMenu.SetActive(false);
                mapMenu.SetActive(false);
                saveMenu.SetActive(false);
                communicationMenu.SetActive(false);
                resourceMenu.SetActive(false);
                conservationMenu.SetActive(false);

                break;

            // Changes state to Save, and displays the cooresponding menu
            case (MenuStates.Save):

                saveMenu.SetActive(true);
                emptyMenu.SetActive(false);
                optionsMenu.SetActive(false);
                settingsMenu.SetActive(false);
                mapMenu.SetActive(false);
                mMenu.SetActive(false);
                communicationMenu.SetActive(false);
                resourceMenu.SetActive(false);
                conservationMenu.SetActive(false);

                break;
        }

        // This runs every frame after the panel switch. It forces the enabled flag of Healing and
        // Sleep each frame, so a value set elsewhere is overwritten on the next frame.
        if (healingSleep == true)
        {
            restore.enabled = false;
            rested.enabled = false;
        }
        else
        {
            restore.enabled = true;
            rested.enabled = true;
        }
    }



    // Functions that switch between menus and scenes. Mostly used on buttons
    public void noMenu()
    {
        // This is the only method that clears healingSleep. It always frees the player, whatever
        // stopPlayerMovement says.
        healingSleep = false;
        currentstate = MenuStates.None;

        // Allows the player to move
        communicationsOn = false;
        player.canMove = true;
    }

    public void gameOptions()
    {
        healingSleep = true;
        currentstate = MenuStates.Options;

        communicationsOn = false;
        // The player is frozen only when stopPlayerMovement is set. Otherwise canMove keeps its
        // current value.
        if (stopPlayerMovement == true)
        {
            player.canMove = false;
        }
    }

    public void gameMap()
    {
        healingSleep = true;
        currentstate = MenuStates.Map;

        communicationsOn = false;
        if (stopPlayerMovement == true)
        {
            player.canMove = false;
        }
    }

    public void gameCommunication()
    {
        healingSleep = true;
        currentstate = MenuStates.Communication;

        // Only the Communication state sets communicationsOn. Sleep and the text boxes read it to
        // cancel sleep and lock dialogue buttons.
        communicationsOn = true;
        if (stopPlayerMovement == true)
        {
            player.canMove = false;
        }
    }

    public void gameResources()
    {
        healingSleep = true;
        currentstate = MenuStates.Resources;
        communicationsOn = false;

        if (stopPlayerMovement == true)
        {
            player.canMove = false;
        }
    }

    public void gameConservation()
    {
        healingSleep = true;
        currentstate = MenuStates.Conservation;
        communicationsOn = false;

        if (stopPlayerMovement == true)
        {
            player.canMove = false;
        }
    }

    public void gameSettings()
    {
        healingSleep = true;
        currentstate = MenuStates.Settings;
        communicationsOn = false;

        if (stopPlayerMovement == true)
        {
            player.canMove = false;
        }
    }

    public void gameSave()
    {
        healingSleep = true;
        currentstate = MenuStates.Save;
        communicationsOn = false;

        if (stopPlayerMovement == true)
        {
            player.canMove = false;
        }
    }

    public void M_Menu()
    {
        healingSleep = true;
        currentstate = MenuStates.M_Menu;
        communicationsOn = false;

        if (stopPlayerMovement == true)
        {
            player.canMove = false;
        }
    }

    public void ReturnToMainMenu()
    {
        healingSleep = true;
        // Scene 0 is loaded by build index. The load completes in the next frame, so the rest of
        // this method still runs in the current scene.
        SceneManager.LoadScene(0);
        communicationsOn = false;
        // Destroys the player and camera found last. This HUD object itself stays alive across the
        // load.
        DestroyGameObject();
    }

    private void DestroyGameObject()
    {
        Destroy(camera.gameObject);
        Destroy(player.gameObject);
    }

    public void Opening()
    {
        communicationsOn = false;
        // Loads build index 2. healingSleep and the player's canMove are left unchanged.
        SceneManager.LoadScene(2);
    }
}
