/*
 * Checks the game's scripts through the scene ExampleScene builds, driving it with frames, key
 * presses, axes and messages and asserting scene indices, object activity and script fields. The
 * constructor runs before each test and starts from an empty engine. Helpers look objects up by
 * name in creation order, and Frame queues a key before stepping so that the key is down for that
 * frame only. Most tests step a frame before acting, so their scripts have had Awake and Start.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Each test lays out the example's scene anew and drives it as the engine would. The engine's state
// is static, so the tests stay in this one class, which xunit runs one test at a time.
public class GameTests
{
    public GameTests()
    {
        // Reset destroys every loaded object, clears input and sets the scene index to 0, so
        // nothing carries over, such as the index 3 left by the hatch test; event handlers and
        // Application.persistentDataPath are not reset.
        Engine.Reset();
        // Three lines let the dialogue tests check each step: first, second, third.
        ExampleScene.Build("first\nsecond\nthird");
    }

    /// <summary>
    /// Takes the first match in creation order, and throws when no loaded object has the name.
    /// </summary>
    private static GameObject Obj(string name) => Engine.objects.First(g => g.name == name);
    /// <summary>
    /// Destroy takes an object out of the list, so false means it was destroyed or unloaded by a
    /// scene load.
    /// </summary>
    private static bool Loaded(string name) => Engine.objects.Any(g => g.name == name);
    private static T Script<T>(string name) => Obj(name).GetComponent<T>();
    private static PlayerController Player => Script<PlayerController>(ExampleScene.PlayerName);
    private static void Touch(string obj, string message) =>
        Obj(obj).SendMessage(message, Script<Collider2D>(ExampleScene.PlayerName));

    private static void Frame(KeyCode? key = null, float seconds = 0.02f)
    {
        // Queued before the step, the key is down during that frame's Update and gone in the next
        // frame.
        if (key != null) Input.PressKey(key.Value);
        Engine.Frame(seconds);
    }

    [Fact]
    public void MainMenu_LoadsScenesByIndexAndQuits()
    {
        var menu = Script<MainMenu>("MainMenu");
        menu.NewGame();
        Assert.Equal(1, SceneManager.activeSceneIndex);
        menu.LoadGame();
        Assert.Equal(9, SceneManager.activeSceneIndex);
        menu.GameOptions();
        Assert.Equal(8, SceneManager.activeSceneIndex);
        menu.mMenu();
        Assert.Equal(0, SceneManager.activeSceneIndex);

        bool quit = false;
        Action onQuit = () => quit = true;
        // The handler is removed again because Reset leaves the static quitting event as it is.
        Application.quitting += onQuit;
        menu.Quit();
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Theory]
    [InlineData("gameOptions", "optionsMenu")]
    [InlineData("gameMap", "mapMenu")]
    [InlineData("gameCommunication", "communicationMenu")]
    [InlineData("gameResources", "resourceMenu")]
    [InlineData("gameConservation", "conservationMenu")]
    [InlineData("gameSettings", "settingsMenu")]
    [InlineData("gameSave", "saveMenu")]
    [InlineData("M_Menu", "mMenu")]
    public void HudMenu_ShowsOnePanelAndPausesUntilNoMenu(string button, string panel)
    {
        // Panel names match HUDMenu's GameObject fields, which Build turned into objects.
        string[] panels = { "emptyMenu", "mMenu", "optionsMenu", "mapMenu", "communicationMenu",
            "resourceMenu", "conservationMenu", "settingsMenu", "saveMenu" };
        // The first frame runs Awake and Start before any button is sent.
        Frame();
        Obj("HUD").SendMessage(button);
        Frame();
        // Exactly the named panel must be active, and every other one inactive.
        Assert.All(panels, p => Assert.Equal(p == panel, Obj(p).activeSelf));
        Assert.False(Script<Healing>("Stats").enabled);
        Assert.False(Script<Sleep>("Bed").enabled);
        Assert.False(Player.canMove);
        Assert.Equal(button == "gameCommunication", Script<HUDMenu>("HUD").communicationsOn);

        Obj("HUD").SendMessage("noMenu");
        Frame();
        Assert.All(panels, p => Assert.Equal(p == "emptyMenu", Obj(p).activeSelf));
        Assert.True(Script<Healing>("Stats").enabled);
        Assert.True(Script<Sleep>("Bed").enabled);
        Assert.True(Player.canMove);

        // Without stopPlayerMovement the player stays free.
        Script<HUDMenu>("HUD").stopPlayerMovement = false;
        // No frame is stepped, so canMove is read straight after the handler.
        Obj("HUD").SendMessage(button);
        Assert.True(Player.canMove);
    }

    [Fact]
    public void HudMenu_ReturnToMainMenuKeepsTheHudAndOpeningLoadsScene2()
    {
        Frame();
        // Kept on load, so that only the HUD's own Destroy takes them out.
        UnityEngine.Object.DontDestroyOnLoad(Obj(ExampleScene.PlayerName));
        UnityEngine.Object.DontDestroyOnLoad(Obj("Main Camera"));
        var hud = Script<HUDMenu>("HUD");
        hud.ReturnToMainMenu();
        Assert.Equal(0, SceneManager.activeSceneIndex);
        Assert.False(Loaded(ExampleScene.PlayerName));
        Assert.False(Loaded("Main Camera"));
        Assert.True(Loaded("HUD"));
        hud.Opening();
        Assert.Equal(2, SceneManager.activeSceneIndex);

        // The kept HUD takes up the next scene's player and stats; that scene's own HUD is left out.
        ExampleScene.Build("next");
        // Objects keep creation order, so the last HUD is the one just built; destroying it leaves
        // the kept one.
        UnityEngine.Object.Destroy(Engine.objects.Last(g => g.name == "HUD"));
        // This frame runs Awake and Start only on the new scene's scripts; the kept HUD, already
        // started, just updates.
        Frame();
        hud.gameOptions();
        Frame();
        // The old player was unloaded, so Player finds the new scene's player.
        Assert.False(Player.canMove);
        Assert.False(Script<Sleep>("Bed").enabled);
    }

    [Fact]
    public void Walking_SetsVelocityAndAnimatorPastTheDeadZone()
    {
        Frame();
        var body = Script<Rigidbody2D>(ExampleScene.PlayerName);
        var anim = Script<Animator>(ExampleScene.PlayerName).parameters;
        Input.SetAxis("Horizontal", -1);
        Frame();
        // An axis of -1 at moveSpeed 5 is expected to give an X velocity of -5.
        Assert.Equal(new Vector2(-5, 0), body.velocity);
        Assert.Equal(new object[] { -1f, 0f, true, -1f, 0f },
            new[] { "MoveX", "MoveY", "PlayerMoving", "LastMoveX", "LastMoveY" }.Select(p => anim[p]));

        // Exactly 0.5 neither moves nor stops that axis.
        Input.SetAxis("Horizontal", 0.5f);
        Input.SetAxis("Vertical", -0.8f);
        Frame();
        // Vertical -0.8 times 5 gives -4, while X holds its earlier -5.
        Assert.Equal(new Vector2(-5, -4), body.velocity);
        Assert.Equal(-0.8f, anim["LastMoveY"]);

        Input.SetAxis("Horizontal", 0.2f);
        Input.SetAxis("Vertical", 0.3f);
        Frame();
        // Both axes under 0.5 are expected to stop the player.
        Assert.Equal(new Vector2(0, 0), body.velocity);
        Assert.False((bool)anim["PlayerMoving"]);

        // Locked while walking, the player stops; the axes no longer reach the animator.
        Input.SetAxis("Horizontal", 1);
        Frame();
        // Set after a frame walking right, so MoveX is expected to stay 1 from that frame.
        Player.canMove = false;
        Input.SetAxis("Horizontal", -1);
        Frame();
        Assert.Equal(new Vector2(0, 0), body.velocity);
        Assert.False((bool)anim["PlayerMoving"]);
        Assert.Equal(1f, anim["MoveX"]);
    }

    [Fact]
    public void OxygenAndPower_DrainOnTheirBarsAndStayWithinBounds()
    {
        var oxygen = Script<OxygenSupply>("Oxygen");
        var power = Script<PowerSupply>("Power");
        // A half-second frame is expected to take both supplies to 98.5.
        Frame(seconds: 0.5f);
        Assert.Equal(98.5f, oxygen.currentOxygen);
        Assert.Equal(98.5f, power.currentPower);
        // One 200-second frame drains both to 0, yet the sprites are expected to show 98 until the
        // following frame.
        Frame(seconds: 200);
        Assert.Equal("oxygen 98", Script<Image>("OxygenUI").sprite.name);
        Assert.Equal("power 98", Script<Image>("PowerUI").sprite.name);
        Assert.Equal(0f, oxygen.currentOxygen);
        Assert.Equal(0f, power.currentPower);
        Frame();
        Assert.Equal("oxygen 0", Script<Image>("OxygenUI").sprite.name);
        Assert.Equal("power 0", Script<Image>("PowerUI").sprite.name);

        // A large negative damage is expected to leave both at 99 after one frame.
        oxygen.damageOxygen = power.damagePower = -10000;
        Frame();
        Assert.Equal(99f, oxygen.currentOxygen);
        Assert.Equal(99f, power.currentPower);
    }

    [Fact]
    public void Sleep_PromptsInTheBedAndRestoresTheStats()
    {
        var bed = Script<Sleep>("Bed");
        var health = Script<Health>("Stats");
        Frame();
        // The stay message comes first, then a Return frame, then one more frame before the prompt
        // is checked.
        Touch("Bed", "OnTriggerStay2D");
        Frame(KeyCode.Return);
        Frame();
        Assert.True(Obj("sleepChoice").activeSelf);
        Assert.False(Obj("noMenu").activeSelf);
        Assert.False(Player.canMove);

        // The stats are set below their max values before sleeping, and each one is then checked
        // against an expected value.
        health.currentHealth = 10;
        health.currentFatigue = 30;
        health.currentSanity = 80;
        health.currentThirst = 20;
        health.currentHunger = 50;
        bed.toSleep();
        Assert.Equal(729, bed.dayCounter);
        Assert.Equal(new[] { 85f, 100f, 100f, 0f, 20f }, new[] { health.currentHealth, health.currentFatigue,
            health.currentSanity, health.currentThirst, health.currentHunger });
        Assert.Equal(3, Script<Healing>("Stats").foodCounter);
        Assert.Equal(6, Script<Healing>("Stats").waterCounter);

        bed.exitSleep();
        Frame();
        Assert.False(Obj("sleepChoice").activeSelf);
        Assert.True(Player.canMove);
    }

    [Fact]
    public void Sleep_IsCancelledByCommunicationsAndDisarmedOnLeaving()
    {
        Frame();
        Touch("Bed", "OnTriggerStay2D");
        // Communications are switched on before the key press, and the prompt is expected not to
        // appear.
        Script<HUDMenu>("HUD").communicationsOn = true;
        Frame(KeyCode.Return);
        Frame();
        Assert.False(Obj("sleepChoice").activeSelf);
        Assert.True(Player.canMove);

        Script<HUDMenu>("HUD").communicationsOn = false;
        // After the exit message, the same key press is expected to open nothing.
        Touch("Bed", "OnTriggerExit2D");
        Frame(KeyCode.Return);
        Frame();
        Assert.False(Obj("sleepChoice").activeSelf);
    }

    [Fact]
    public void Dialogue_AdvancesOnReturnAndClickThenClosesAndUnlocksButtons()
    {
        var dialogue = Script<TextBoxManager>("Dialogue");
        // Build leaves the exposition active on the same text; turning it off keeps the presses
        // for the dialogue alone.
        Script<TextBoxManagerExposition>("Exposition").isActive = false;
        Frame();
        dialogue.EnableTextBox();
        // Return and Mouse0 come in separate frames, and the text is expected to be at its second
        // line.
        Frame(KeyCode.Return);
        Frame(KeyCode.Mouse0);
        Assert.Equal("second", Script<Text>("DialogueText").text);
        Assert.False(Player.canMove);
        Assert.False(Script<Button>("Reply").interactable);

        // The third press is expected to show the last line and close the box in that same frame.
        Frame(KeyCode.Return);
        Assert.Equal("third", Script<Text>("DialogueText").text);
        Assert.False(Obj("DialogueBox").activeSelf);
        Assert.True(Player.canMove);
        Assert.True(Script<Button>("Reply").interactable);

        Script<HUDMenu>("HUD").communicationsOn = true;
        // Rewound and reopened with communications on, the reply button is expected to stay
        // locked.
        dialogue.currentLine = 0;
        dialogue.EnableTextBox();
        Frame();
        Assert.False(Script<Button>("Reply").interactable);
    }

    [Fact]
    public void Dialogue_ReloadScriptReplacesTheLinesOnly()
    {
        var dialogue = Script<TextBoxManager>("Dialogue");
        Frame();
        dialogue.currentLine = 1;
        // SendMessage passes the null as the argument; the lines are expected to stay as built.
        Obj("Dialogue").SendMessage("ReloadScript", null);
        Assert.Equal(new[] { "first", "second", "third" }, dialogue.textLines);
        Obj("Dialogue").SendMessage("ReloadScript", new TextAsset("a\nb"));
        Assert.Equal(new[] { "a", "b" }, dialogue.textLines);
        // Only the lines change: currentLine stays 1, and endAtLine follows the new count of 2.
        Assert.Equal(1, dialogue.currentLine);
        Assert.Equal(2, dialogue.endAtLine);
    }

    [Fact]
    public void Exposition_LocksTheButtonsUntilItsLinesAreDone()
    {
        // The exposition is expected to open on the first frame, since Build sets isActive.
        Frame();
        Assert.True(Obj("ExpositionBox").activeSelf);
        Assert.False(Script<Button>("Reply").interactable);
        // One Return per line: after two of the three, the button is still expected to be locked.
        Frame(KeyCode.Return);
        Frame(KeyCode.Return);
        Assert.False(Script<Button>("Reply").interactable);
        Frame(KeyCode.Return);
        Assert.False(Obj("ExpositionBox").activeSelf);
        Assert.True(Script<Button>("Reply").interactable);
    }

    [Fact]
    public void Hatch_OpensTheDialogueAndReturnLoadsItsLevelUntilThePlayerLeaves()
    {
        Frame();
        Touch("Hatch", "OnTriggerEnter2D");
        Assert.True(Obj("DialogueBox").activeSelf);
        Touch("Hatch", "OnTriggerExit2D");
        Assert.False(Obj("DialogueBox").activeSelf);
        // A collider other than the player's is expected not to arm the hatch, so the scene index
        // stays 0.
        Obj("Hatch").SendMessage("OnTriggerEnter2D", new GameObject("Crate").AddComponent<Collider2D>());
        Frame(KeyCode.Return);
        Assert.Equal(0, SceneManager.activeSceneIndex);

        Touch("Hatch", "OnTriggerEnter2D");
        Frame(KeyCode.Return);
        Assert.Equal(3, SceneManager.activeSceneIndex);
    }

    [Fact]
    public void Rover_LoadsItsLevelForThePlayerAndScene4OnItsButton()
    {
        var rover = Script<RoverTransfer>("Rover");
        // A crate's collider is expected to load nothing; only the player's collider is expected
        // to load a scene.
        Obj("Rover").SendMessage("OnTriggerEnter2D", new GameObject("Crate").AddComponent<Collider2D>());
        Assert.Equal(0, SceneManager.activeSceneIndex);
        Touch("Rover", "OnTriggerEnter2D");
        Assert.Equal(5, SceneManager.activeSceneIndex);
        rover.ButtonPress();
        Assert.Equal(4, SceneManager.activeSceneIndex);
    }

    [Fact]
    public void Ladders_MoveOnlyThePlayer()
    {
        var crate = new GameObject("Crate").AddComponent<Collider2D>();
        Obj("Ladder").SendMessage("OnTriggerEnter2D", crate);
        Obj("Ladder2").SendMessage("OnTriggerEnter2D", crate);
        // The crate keeps the default position of zero.
        Assert.Equal(new Vector3(0, 0, 0), crate.transform.position);
        Touch("Ladder", "OnTriggerEnter2D");
        Assert.Equal(new Vector3(-1, -47.5f, 0), Player.transform.position);
        Touch("Ladder2", "OnTriggerEnter2D");
        Assert.Equal(new Vector3(1.5f, -21.5f, 0), Player.transform.position);
    }

    [Fact]
    public void SaveLoad_WritesAndReadsTheNameAndStaysSingle()
    {
        // A fresh temporary folder keeps the save file out of the working directory; the static
        // path stays set after this test.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Frame();
        var saveLoad = Script<SaveLoad>("SaveLoad");
        saveLoad.playerName = "Ada";
        saveLoad.Save();
        // The file holds the name as JSON under the field's name.
        Assert.Equal("{\"playerName\":\"Ada\"}", File.ReadAllText(Application.persistentDataPath + "/saveFile.aou"));
        saveLoad.playerName = "Bob";
        saveLoad.Load();
        Assert.Equal("Ada", saveLoad.playerName);

        File.Delete(Application.persistentDataPath + "/saveFile.aou");
        // With the file deleted, Load is expected to keep the current name.
        saveLoad.Load();
        Assert.Equal("Ada", saveLoad.playerName);

        // A second SaveLoad is expected to be destroyed in its first frame, leaving the first as
        // instance.
        new GameObject("SaveLoad2").AddComponent<SaveLoad>();
        Frame();
        Assert.False(Loaded("SaveLoad2"));
        Assert.Same(saveLoad, SaveLoad.instance);
    }
}
