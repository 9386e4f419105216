using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one: Engine.Reset
    /// clears the static state left by the previous test, the empty action discards every log line,
    /// and Scenes.Register runs again after the reset.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
        Debug.logged = line => { };
        Scenes.Register();
    }

    static void Play(params string[] lines) { foreach (string line in lines) Program.Run(line); }
    /// <summary>
    /// Takes the first match; with none the index is out of range and the test fails with
    /// IndexOutOfRangeException.
    /// </summary>
    static T Find<T>() where T : Object { return Object.FindObjectsOfType<T>()[0]; }
    /// <summary>
    /// GameObject.Find matches a name or path suffix on active objects only, so a missing or
    /// inactive fighter makes GetComponent throw on null.
    /// </summary>
    static Player Fighter(string name) { return GameObject.Find(name).GetComponent<Player>(); }
    static string Scene() { return SceneManager.GetActiveScene().name; }

    /// <summary>
    /// Each step depends on the one before: both names are typed into the new-game panel before
    /// StartGame, and Level01 is picked on the LevelSelection scene that StartGame loads.
    /// </summary>
    static void StartRound()
    {
        Play("load MainMenu", "click MainMenu.ToggleNewGameMenu", "click HandleInputs.GetNamePlayer01 Alice",
            "click HandleInputs.GetNamePlayer02 Bob", "click MainMenu.StartGame", "click LevelSelector.Select Level01");
    }

    [Fact]
    public void MainMenuSwapsItsPanelsStartsAndQuits()
    {
        Play("load MainMenu", "click MainMenu.ToggleHowToPlay");
        MainMenu menu = Find<MainMenu>();
        Assert.True(menu.menuRules.activeSelf && !menu.menu.activeSelf);
        Play("click MainMenu.ToggleHowToPlay", "click MainMenu.ToggleNewGameMenu");
        Assert.True(menu.menuNewGame.activeSelf && !menu.menu.activeSelf && !menu.menuRules.activeSelf);
        Play("click MainMenu.Quit");
        Assert.True(Application.quitRequested);
        // Quit only sets the host-side flag, so the menu is still there for StartGame to load
        // LevelSelection.
        Play("click MainMenu.StartGame");
        Assert.Equal("LevelSelection", Scene());
    }

    [Fact]
    public void TypedNamesStayWithTheOneGameManagerAcrossLoads()
    {
        StartRound();
        GameManager kept = GameManager.instance;
        // Loading MainMenu again after a round must not add a second GameManager: exactly one
        // exists, it is the same instance, and it still holds the typed names.
        Play("load MainMenu", "run 1");
        Assert.Single(Object.FindObjectsOfType<GameManager>());
        Assert.Same(kept, GameManager.instance);
        Assert.Equal("Alice", kept.nameOfPlayer01);
        Assert.Equal("Bob", kept.nameOfPlayer02);
    }

    [Fact]
    public void LevelSelectionLoadsTheLevelGoesBackAndQuits()
    {
        Play("load MainMenu", "load LevelSelection", "click LevelSelector.Select Level01");
        Assert.Equal("Level01", Scene());
        // Quit only raises the flag, so BackToMainMenu still runs after it and loads MainMenu.
        Play("load LevelSelection", "click MenuController.Quit", "click MenuController.BackToMainMenu");
        Assert.True(Application.quitRequested);
        Assert.Equal("MainMenu", Scene());
    }

    [Fact]
    public void RoundStartsWithNamesCountdownAndNameTags()
    {
        StartRound();
        Assert.Equal("Bob", Fighter("Player02").nameOfThePlayer);
        UnityEngine.UI.Text countdown = Find<UIManager>().countdownText;
        List<string> shown = new List<string>();
        // The step sits in the loop's increment, so frame 0 is checked before any step; each text
        // is recorded once, the first time it shows while enabled, which gives the countdown's
        // order.
        for (int frame = 0; frame < 160; frame++, Engine.Step())
            if (countdown.enabled && !shown.Contains(countdown.text)) shown.Add(countdown.text);
        Assert.Equal(new[] { "3", "2", "1", "0" }, shown);
        Assert.True(LevelManager.instance.IsKillingZoneActivated && !countdown.enabled);
        FollowObject nameTag = Find<FollowObject>();
        Assert.Equal("Alice", nameTag.playersName.text);
        // The name tag shows Player01's name one unit above it.
        Assert.Equal(Fighter("Player01").transform.position + new Vector3(0, 1), nameTag.transform.position);
    }

    [Fact]
    public void FighterLandsRunsFlipsAndJumps()
    {
        StartRound();
        Player one = Fighter("Player01");
        Play("run 30");
        // The last argument is a precision of 3 decimal places: after 30 frames the fighter rests
        // at y 0.5.
        Assert.Equal(0.5f, one.transform.position.y, 3);
        Play("run 20 Horizontal_P1=-1");
        // Holding the axis at -1 for 20 frames moves Player01 past x -2.5 and flips it by a
        // negative x scale, while it stays on the ground.
        Assert.True(one.transform.position.x < -2.5f && one.transform.localScale.x < 0);
        Assert.Equal(0.5f, one.transform.position.y, 3);
        Play("run 10 Jump_P1");
        Assert.True(one.transform.position.y > 1.5f);
    }

    [Fact]
    public void ControllerKeepsItsJumpRulesMaxVelocityAndVolumes()
    {
        StartRound();
        Play("run 30");
        CharacterController2D one = Fighter("Player01").GetComponent<CharacterController2D>();
        ControllerParameter2D own = one.Parameters;
        Assert.True(one.CanJump);
        Play("run 5 Jump_P1");
        Assert.False(one.CanJump);
        // Right after a jump CanJump is false and setting CanJumpAnywhere doesn't change that at
        // once; 20 frames later it is true while airborne.
        own.JumpRestrictions = ControllerParameter2D.JumpBehavior.CanJumpAnywhere;
        Assert.False(one.CanJump);
        Play("run 20");
        Assert.True(one.CanJump && !one.State.IsGrounded);
        Play("run 60");
        own.JumpRestrictions = ControllerParameter2D.JumpBehavior.CantJump;
        Assert.False(one.CanJump);
        // With MaxVelocity x at 1 a force of 30 is clamped, so one frame later the horizontal
        // velocity is exactly 1.
        own.MaxVelocity = new Vector2(1, 100);
        one.AddForce(new Vector2(30, 0));
        Play("run 1");
        Assert.Equal(1f, one.Velocity.x);

        CharacterController2D two = Fighter("Player02").GetComponent<CharacterController2D>();
        Play("run 30 Horizontal_P2=1");
        // Walking right for 30 frames puts Player02 in the Low Gravity volume, whose Parameters
        // object the controller then uses; walking back for 60 frames restores DefaultParameters.
        Assert.Same(GameObject.Find("Low Gravity").GetComponent<ControllerPhysicsVolume2D>().Parameters, two.Parameters);
        Play("run 60 Horizontal_P2=-1");
        Assert.Same(two.DefaultParameters, two.Parameters);
        // Without collision handling the fighter drops through the ground to below y 0.
        two.HandleCollisions = false;
        Play("run 20");
        Assert.True(two.transform.position.y < 0);
    }

    [Fact]
    public void PunchPushesTheOtherFighterAlongTheFacingOnly()
    {
        StartRound();
        Player one = Fighter("Player01"), two = Fighter("Player02");
        Play("run 30");
        one.transform.position = new Vector3(1, 0.5f);
        // From x 1, one frame of Fire_P1 pushes Player02 past x 3 while Player01 stays at 1.
        Play("run 1 Fire_P1", "run 10");
        Assert.True(two.transform.position.x > 3);
        Assert.Equal(1f, one.transform.position.x, 3);
        Assert.Equal("Punch Face", one.GetComponent<AudioSource>().clip.name);
        Play("run 50");
        float x = two.transform.position.x;
        // Player02's punch meets no one: its clip is Punch Air and Player02 stays at the x it had.
        Play("run 1 Fire_P2", "run 10");
        Assert.Equal("Punch Air", two.GetComponent<AudioSource>().clip.name);
        Assert.Equal(x, two.transform.position.x, 3);
    }

    [Fact]
    public void KillingZoneRisesPutsOutFireAndKillsOnlyOnce()
    {
        StartRound();
        GameObject fire = GameObject.Find("Fire"), zone = GameObject.Find("KillingZone");
        // After 140 frames the zone has risen to exactly y -4; 50 more put the fire out, and 70
        // after that only Player01 is dead, with its collider off and the zone's sound playing.
        Play("run 140");
        Assert.Equal(-4f, zone.transform.position.y);
        Play("run 50");
        Assert.False(fire.activeSelf || fire.GetComponent<FireProperties>().enabled);
        Play("run 70");
        Player one = Fighter("Player01");
        Assert.True(one.IsDead && !one.GetComponent<Collider2D>().enabled);
        Assert.False(Fighter("Player02").IsDead);
        Assert.True(zone.GetComponent<AudioSource>().isPlaying);
        Play("run 20");
        Assert.True(one.transform.position.y < 0);
    }

    [Fact]
    public void RoundEndShowsWinnerAndTheScoreCarriesOnAfterRetry()
    {
        StartRound();
        GameOver gameOver = LevelManager.instance.gameOverUI.GetComponent<GameOver>();
        while (!LevelManager.GameIsOver) Engine.Step();
        Play("run 3");
        Assert.False(gameOver.scoreText.enabled);
        Play("run 3", "run 20 Horizontal_P2=1");
        Assert.Equal("Bob won this round !", gameOver.winnerNameText.text);
        Assert.Equal("Alice   0  -  1   Bob", gameOver.scoreText.text);
        Assert.False(LevelManager.instance.GetComponent<AudioSource>().isPlaying);
        // Player02's input after the end leaves it at x 2, and killing it afterwards doesn't
        // change the score.
        Assert.Equal(2f, Fighter("Player02").transform.position.x);
        Fighter("Player02").Kill();
        Play("run 10");
        Assert.Equal("Alice   0  -  1   Bob", gameOver.scoreText.text);
        // Retry starts another round, which Alice wins here, and the score keeps the earlier
        // point, reading 1 - 1.
        Play("click GameOver.Retry", "run 240", "run 1 Jump_P1", "run 30");
        Assert.Equal("Alice won this round !", Find<GameOver>().winnerNameText.text);
        Assert.Equal("Alice   1  -  1   Bob", Find<GameOver>().scoreText.text);
        Play("click GameOver.SelectLevel");
        Assert.Equal("LevelSelection", Scene());
    }

    [Fact]
    public void PauseKeysFreezeAndResumeAndItsButtonsLeaveRunning()
    {
        StartRound();
        // P is pressed on the third frame; with timeScale 0 the countdown read then must not move
        // over 20 more frames.
        Play("run 2", "run 1 P");
        float countdown = LevelManager.instance.Countdown;
        Play("run 20");
        Assert.True(GameObject.Find("HUD/Overlay Canvas/Pause Menu") && Time.timeScale == 0);
        Assert.Equal(countdown, LevelManager.instance.Countdown);
        Play("run 1 Escape");
        // Find returns only active objects, so a false result means the pause menu is hidden or
        // gone.
        Assert.True(!GameObject.Find("Pause Menu") && Time.timeScale == 1);
        Play("run 1 P", "click PauseMenu.Retry", "run 1");
        // Retry from the pause menu resumes time and restarts the countdown, back above 2.9 one
        // frame later.
        Assert.True(!GameObject.Find("Pause Menu") && Time.timeScale == 1 && LevelManager.instance.Countdown > 2.9f);
        Play("run 1 P", "click PauseMenu.SelectLevel");
        Assert.True(Scene() == "LevelSelection" && Time.timeScale == 1);
    }

    [Fact]
    public void BranchShakesThenFalls()
    {
        StartRound();
        Transform branch = Find<BrokenBranches>().transform;
        Play("run 95");
        // After 95 frames the branch is still at (-8, 3); over the next 40 its height changes at
        // least once, and 70 later it has fallen below y 2 without moving sideways.
        Assert.Equal(new Vector3(-8, 3), branch.position);
        bool shook = false;
        for (int frame = 0; frame < 40; frame++, Engine.Step()) shook |= branch.position.y != 3;
        Assert.True(shook);
        Play("run 70");
        Assert.True(branch.position.y < 2 && branch.position.x == -8);
    }

    [Fact]
    public void FloatingTextIsDrawnCentredUntilItsRunEnds()
    {
        FloatingText text = FloatingText.Show("Hello", "label", new CenteredTextPositioner(1));
        Play("run 2");
        // 380 is (800 - 40) / 2: the stub screen is 800 pixels wide and a blank style gives 8
        // pixels per character, 40 for Hello, so the label is centred.
        Assert.Equal(380f, GUI.drawn[0].position.x);
        float y = GUI.drawn[0].position.y;
        Play("run 10");
        // GUI.drawn holds only this frame's labels; a smaller y means the text has moved up the
        // screen.
        Assert.True(GUI.drawn[0].position.y < y && GUI.drawn[0].text == "Hello");
        Play("run 40");
        // Once its time is up the text is destroyed, and a destroyed object compares equal to
        // null, so text == null holds though the reference is kept.
        Assert.True(text == null && GUI.drawn.Count == 0);
    }

    [Fact]
    public void WheelSpinsAndDrivesTheMotionAmount()
    {
        Play("load Wheel", "run 51 UpArrow");
        ExampleWheelController wheel = Find<ExampleWheelController>();
        // Holding UpArrow for 51 frames gives an angular velocity of -20 about x and a motion
        // amount of 0.2; 200 frames of DownArrow bring the amount to -0.25.
        Assert.Equal(-20f, wheel.GetComponent<Rigidbody>().angularVelocity.x, 3);
        Assert.Equal(0.2f, wheel.motionVectorRenderer.material.GetFloat(Shader.PropertyToID("_MotionAmount")), 3);
        Play("run 200 DownArrow");
        Assert.Equal(-0.25f, wheel.motionVectorRenderer.material.GetFloat(Shader.PropertyToID("_MotionAmount")));
    }

    [Fact]
    public void MaterialFactoryCachesNamesAndDisposes()
    {
        MaterialFactory factory = new MaterialFactory();
        Material material = factory.Get("Hidden/Internal-Colored");
        Assert.Equal("PostFX - Internal-Colored", material.name);
        Assert.Equal(HideFlags.DontSave, material.hideFlags);
        // A second Get with the same shader returns the cached material; an unknown shader throws
        // ArgumentException.
        Assert.Same(material, factory.Get("Hidden/Internal-Colored"));
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Missing"));
        factory.Dispose();
        // Destroy only queues an object; the step lets the queued destruction run, after which the
        // material compares equal to null and Get returns a different one.
        Engine.Step();
        Assert.True(material == null);
        Assert.NotSame(material, factory.Get("Hidden/Internal-Colored"));
    }
}
