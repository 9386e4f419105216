using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part that Unity's scene files play: when a scene of the build loads, this builds the
/// objects it holds, with their Inspector values.
/// </summary>
public static class Scenes
{
    public static readonly string[] Build = { "MainMenu", "LevelSelection", "Level01", "Wheel" };

    /// <summary>The panels of the loaded scene that a menu or script shows and hides.</summary>
    public static readonly List<GameObject> Panels = new List<GameObject>();

    public static void Register()
    {
        SceneManager.scenesInBuild = Build;
        SceneManager.sceneLoaded -= Load;
        SceneManager.sceneLoaded += Load;
    }

    static void Load(Scene scene)
    {
        Panels.Clear();
        if (scene.name == "MainMenu") BuildMainMenu();
        else if (scene.name == "LevelSelection") BuildLevelSelection();
        else if (scene.name == "Level01") BuildLevel();
        else BuildWheel();
    }

    static void BuildMainMenu()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        GameObject canvas = new GameObject("Canvas");
        MainMenu mainMenu = canvas.AddComponent<MainMenu>();
        mainMenu.menu = Panel(canvas, "Main Menu", true);
        mainMenu.menuNewGame = Panel(canvas, "New Game Menu", false);
        mainMenu.menuRules = Panel(canvas, "How To Play", false);
        mainMenu.menuNewGame.AddComponent<HandleInputs>();
    }

    static void BuildLevelSelection()
    {
        GameObject canvas = new GameObject("Canvas");
        Panel(canvas, "Level Selection", true).AddComponent<LevelSelector>();
        canvas.AddComponent<MenuController>();
    }

    static void BuildLevel()
    {
        GameObject hud = new GameObject("HUD");
        GameObject canvas = Child(hud, "Overlay Canvas", 0, 0);
        hud.AddComponent<PauseMenu>();
        // Active in the scene, so that PauseMenu's GameObject.Find sees it.
        Panel(canvas, "Pause Menu", true);
        GameObject gameOverPanel = Panel(canvas, "Game Over", false);
        GameOver gameOver = gameOverPanel.AddComponent<GameOver>();
        gameOver.winnerNameText = Label(gameOverPanel, "Winner", false);
        gameOver.scoreText = Label(gameOverPanel, "Score", false);
        new GameObject("UIManager").AddComponent<UIManager>().countdownText = Label(canvas, "Countdown", true);

        GameObject levelManager = new GameObject("LevelManager");
        levelManager.AddComponent<LevelManager>().gameOverUI = gameOverPanel;
        // The soundtrack plays on awake.
        Sound(levelManager, "Soundtrack").Play();

        Box(Place("Platform", 0, -0.5f), 12, 1, false);
        NameTag(canvas, Fighter("Player01", -2, 1, "_P1"));
        NameTag(canvas, Fighter("Player02", 2, -1, "_P2"));

        GameObject killingZone = Place("KillingZone", 0, -4);
        Box(killingZone, 30, 4, true);
        Sound(killingZone, "Burn");
        killingZone.AddComponent<KillingZone>().speed = 1;

        GameObject fire = Place("Fire", -7, -1);
        Box(fire, 1, 1, true);
        fire.AddComponent<FireProperties>();

        GameObject branch = Child(Place("Tree", -9, 2), "Branch", 1, 1);
        branch.AddComponent<Rigidbody2D>().isKinematic = true;
        BrokenBranches brokenBranches = branch.AddComponent<BrokenBranches>();
        brokenBranches.durationTimeNoGravity = 2;
        brokenBranches.shakeLength = 1;

        GameObject lowGravity = Place("Low Gravity", 4.5f, 2);
        Box(lowGravity, 3, 4, true);
        lowGravity.AddComponent<ControllerPhysicsVolume2D>().Parameters = new ControllerParameter2D
        {
            gravity = -8,
            jumpMagnitude = 8,
            JumpRestrictions = ControllerParameter2D.JumpBehavior.CanJumpAnywhere
        };
    }

    static void BuildWheel()
    {
        GameObject wheel = new GameObject("Wheel");
        wheel.AddComponent<Rigidbody>();
        Renderer motionVectors = Child(wheel, "Motion Vectors", 0, 0).AddComponent<Renderer>();
        motionVectors.material = new Material(Shader.Find("Standard"));
        ExampleWheelController controller = wheel.AddComponent<ExampleWheelController>();
        controller.acceleration = 20;
        controller.motionVectorRenderer = motionVectors;
    }

    static Player Fighter(string name, float x, float facing, string inputSuffix)
    {
        GameObject body = Place(name, x, 1);
        body.tag = "Player";
        body.transform.localScale = new Vector3(facing, 1, 1);
        Box(body, 1, 1, false);
        Child(body, "Sprite", 0, 0).AddComponent<SpriteRenderer>();
        GameObject arm = Child(body, "Arm", 0.7f, 0);
        Box(arm, 0.6f, 0.3f, true);
        arm.AddComponent<Hit>();
        arm.SetActive(false);
        body.AddComponent<CharacterController2D>();
        body.AddComponent<Animator>();
        body.AddComponent<AudioSource>();
        Player player = body.AddComponent<Player>();
        player.arm = arm;
        player.audioPunchFace = new AudioClip { name = "Punch Face" };
        player.audioPunchAir = new AudioClip { name = "Punch Air" };
        player.jumpButton = "Jump" + inputSuffix;
        player.horizontalCtrl = "Horizontal" + inputSuffix;
        player.hitButton = "Fire" + inputSuffix;
        return player;
    }

    static void NameTag(GameObject canvas, Player player)
    {
        GameObject nameTag = Child(canvas, "Name " + player.name, 0, 0);
        FollowObject follow = nameTag.AddComponent<FollowObject>();
        follow.following = player.transform;
        follow.offset = new Vector2(0, 1);
        follow.playersName = nameTag.AddComponent<Text>();
    }

    static GameObject Place(string name, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y);
        return go;
    }

    static GameObject Child(GameObject parent, string name, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    static GameObject Panel(GameObject canvas, string name, bool active)
    {
        GameObject panel = Child(canvas, name, 0, 0);
        panel.SetActive(active);
        Panels.Add(panel);
        return panel;
    }

    static Text Label(GameObject parent, string name, bool enabled)
    {
        Text text = Child(parent, name, 0, 0).AddComponent<Text>();
        text.enabled = enabled;
        return text;
    }

    static void Box(GameObject go, float width, float height, bool isTrigger)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
    }

    static AudioSource Sound(GameObject go, string clip)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }
}
