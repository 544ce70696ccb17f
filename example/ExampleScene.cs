/*
 * Creates the objects of one scene, tags them, adds their scripts and fills the inspector fields
 * those scripts read, giving each UI reference a new object of its own. The GameObject constructor
 * registers every object with the engine in creation order, so name lookups elsewhere find the
 * first object of a given name. Only fields are set here; Awake, Start and Update run once the
 * host steps a frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// One scene laid out in code, as the game's scenes would be: objects, tags, scripts and their
// inspector values. No art: the sprites are blank placeholders.
public static class ExampleScene
{
    /// <summary>
    /// Program.Find maps the word Player to this name, and the tests look the player up by it.
    /// </summary>
    public const string PlayerName = "$Christine_1_0 (1)";

    public static void Build(string dialogueText)
    {
        // The Player tag is what tag lookups such as FindGameObjectWithTag match on.
        var player = new GameObject(PlayerName) { tag = "Player" };
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<Collider2D>();
        player.AddComponent<PlayerController>().moveSpeed = 5;

        new GameObject("Main Camera").AddComponent<CameraController>();
        var stats = new GameObject("Stats");
        stats.AddComponent<Health>();
        stats.AddComponent<Healing>();

        var hud = new GameObject("HUD").AddComponent<HUDMenu>();
        hud.stopPlayerMovement = true;
        // Each public GameObject field of HUDMenu gets an object named after the field, so a panel
        // field such as optionsMenu is found by the name "optionsMenu"; a new field of that type
        // gets its object with no change here.
        foreach (var field in typeof(HUDMenu).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            field.SetValue(hud, new GameObject(field.Name));

        var bed = new GameObject("Bed").AddComponent<Sleep>();
        bed.requireButtonPress = true;
        bed.stopPlayerMovement = true;
        bed.noMenu = new GameObject("noMenu");
        bed.sleepChoice = new GameObject("sleepChoice");

        var oxygen = new GameObject("Oxygen").AddComponent<OxygenSupply>();
        oxygen.OxygenUI = new GameObject("OxygenUI").AddComponent<Image>();
        oxygen.OxygenBar = Bar("oxygen");
        var power = new GameObject("Power").AddComponent<PowerSupply>();
        power.PowerUI = new GameObject("PowerUI").AddComponent<Image>();
        power.PowerBar = Bar("power");

        var dialogue = new GameObject("Dialogue").AddComponent<TextBoxManager>();
        dialogue.stopPlayerMovement = true;
        dialogue.textBox = new GameObject("DialogueBox");
        dialogue.theText = new GameObject("DialogueText").AddComponent<Text>();
        dialogue.textFile = new TextAsset(dialogueText);
        var exposition = new GameObject("Exposition").AddComponent<TextBoxManagerExposition>();
        exposition.isActive = true;
        exposition.textBox = new GameObject("ExpositionBox");
        exposition.theText = new GameObject("ExpositionText").AddComponent<Text>();
        exposition.textFile = new TextAsset(dialogueText);

        new GameObject("Reply") { tag = "Button" }.AddComponent<Button>();
        var hatch = new GameObject("Hatch").AddComponent<ExitVehicle>();
        hatch.requireButtonPress = true;
        hatch.LevelToLoad = 3;
        new GameObject("Rover").AddComponent<RoverTransfer>().LevelToLoad = 5;
        new GameObject("Ladder").AddComponent<Transfer>();
        new GameObject("Ladder2").AddComponent<Transfer2>();
        new GameObject("SaveLoad").AddComponent<SaveLoad>();
        new GameObject("MainMenu").AddComponent<MainMenu>();
    }

    /// <summary>
    /// Range(0, 100) yields 0 to 99, so the array index equals the number in each name:
    /// Bar("power")[42] is named "power 42".
    /// </summary>
    private static Sprite[] Bar(string name) =>
        Enumerable.Range(0, 100).Select(i => new Sprite { name = name + " " + i }).ToArray();
}
