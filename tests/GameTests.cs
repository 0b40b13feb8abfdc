/*
 * Runs the game end to end under xUnit. Each test gets its own temporary folder in
 * PERSISTENT_DATA_PATH and sends console output into a StringWriter. Before the program boots, it
 * clears the static instance of each type whose direct base is SingletonBase`1. Tests then feed
 * command lines (clicks, waits, keys, slides, touches, typing) through Host.Run. They read results
 * back from named Text objects, sliders, the Heart count, the game's singletons and the printed
 * output. Parallel runs are turned off because singletons, Time.timeScale and Console are shared
 * by the whole process.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a fresh run of the program, with its own save folder, driven by the host's lines.
public class GameTests
{
    /// <summary>
    /// Collects everything the program prints; played sounds, opened links and the menu listing are
    /// all checked as text in this string.
    /// </summary>
    readonly StringWriter output = new();

    public GameTests()
    {
        // xUnit makes a new instance for each test, so each test gets a new folder and saved rank
        // data never leaks between tests. Later NewRun calls inside one test keep this folder,
        // which lets a test check what survives a restart.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
        Console.SetOut(output);
        NewRun();
    }

    /// <summary>
    /// Clearing the instance fields makes the next GetInstance build fresh singletons instead of
    /// reusing the previous run's objects. start defaults to Host.Boot; the menu test passes
    /// Host.Main to go through the console entry point.
    /// </summary>
    static void NewRun(Action start = null)
    {
        // Only types whose direct base is SingletonBase`1 match; the field is read from that
        // generic base, so each closed type has its own static instance to reset.
        foreach (Type t in typeof(UIManager).Assembly.GetTypes().Where(t => t.BaseType?.Name == "SingletonBase`1"))
            t.BaseType.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        (start ?? Host.Boot)();
    }

    /// <summary>
    /// Each line goes to Host.Run in order and its result is dropped; the quit test calls Host.Run
    /// directly to see the false it returns.
    /// </summary>
    static void Lines(params string[] lines) => Array.ForEach(lines, line => Host.Run(line));
    /// <summary>
    /// Results keep the order FindObjectsOfType gives, and the rank test relies on that order
    /// following the board rows.
    /// </summary>
    static string[] Texts(string name) => Object.FindObjectsOfType<Text>().Where(t => t.name == name).Select(t => t.text).ToArray();
    static float[] Values() => Object.FindObjectsOfType<Slider>().Select(s => s.value).ToArray();
    static int Hearts() => Object.FindObjectsOfType<Transform>().Count(t => t.name == "Heart");

    /// <summary>
    /// The "wait 0.1" line comes before GetInstance so the round is set up first. A restart
    /// replaces the GameManager, so tests fetch it again after one.
    /// </summary>
    static GameManager StartRound()
    {
        Lines("click btn_Start", "wait 0.1");
        return GameManager.GetInstance();
    }

    // Each throw lands on the player; the dog is put away.
    static void ThrowAtPlayer(GameManager game, float suckerChance)
    {
        // With the dog inactive, only thrown items can reach the player. Tests pass -1 so every
        // throw is juice and 100 so every throw is a sucker, as the catching test's counts show.
        game.dog.gameObject.SetActive(false);
        game.boss.suckerChance = suckerChance;
        game.boss.transform.position = game.player.transform.position + new Vector3(1, 0);
    }

    [Fact]
    public void Start_ShowsTheMainMenu_AndEndsWithItsInput()
    {
        // Host.Main reads this one line and then reaches end of input. The space after each
        // expected path stops a name from matching as the prefix of a longer one.
        Console.SetIn(new StringReader("show\n"));
        NewRun(Host.Main);
        foreach (string button in new[] { "btn_Start", "btn_Rank", "btn_Setting", "btn_Quit", "btn_Go", "btn_Buy" })
            Assert.Contains($"Canvas/Bot/MainPanel/{button} ", output.ToString());
    }

    [Fact]
    public void RankBoard_ShowsEarlierRunsBestFirst_ClearEmptiesItAndTheSave()
    {
        // Arguments are name, Time, then Score, as the assertion below shows. The board sorts by
        // Score, highest first, and a tie goes to the longer Time. So long (3, 50) comes before
        // short (3, 10), and few (score 1) is last.
        SaveManager.GetInstance().SavaNewData("few", 90, 1);
        SaveManager.GetInstance().SavaNewData("short", 10, 3);
        SaveManager.GetInstance().SavaNewData("long", 50, 3);
        NewRun();
        Lines("click btn_Rank");
        Assert.Equal(new[] { "long", "short", "few", "3", "3", "1", "50", "10", "90" }, Texts("Name").Concat(Texts("Score")).Concat(Texts("Time")));
        Lines("click btn_Clear");
        Assert.Empty(Texts("Name"));
        Lines("click btn_Back");
        Assert.Null(Object.FindObjectOfType<RankPanel>());
        // A fresh run reading an empty list proves Clear also emptied the saved file, not just the
        // board.
        NewRun();
        Assert.Empty(SaveManager.GetInstance().Datas);
    }

    [Fact]
    public void Settings_SlidersSetTheValues_ShowThemWhenOpenedAgain_SetResolution()
    {
        // Closing and reopening the panel makes the sliders show the stored values again, so 0.4
        // and 0.6 must come back rather than defaults.
        Lines("click btn_Setting", "slide Slider_MusicValue 0.4", "slide Slider_ClipValue 0.6", "click btn_Close", "click btn_Setting");
        Assert.Equal(new[] { 0.4f, 0.6f }, Values());
        // Each preset must give that size in windowed mode; fullScreen stays false for all three.
        foreach (var (type, width, height) in new[] { (ResolutionType.little, 800, 480), (ResolutionType.mid, 1280, 720), (ResolutionType.big, 1920, 1080) })
        {
            Object.FindObjectOfType<SettingPanel>().SetResolution(type);
            Assert.Equal((width, height, false), (Screen.width, Screen.height, Screen.fullScreen));
        }
        Lines("click btn_Close");
        // Once the panel is closed, no Slider is found at all.
        Assert.Empty(Values());
    }

    [Fact]
    public void Shop_OpensOnTheMidLayer_AndCloses()
    {
        Lines("click btn_Buy");
        Assert.Equal("Mid", Object.FindObjectOfType<BuyPanel>().transform.parent.name);
        Lines("click btn_Close");
        Assert.Null(Object.FindObjectOfType<BuyPanel>());
    }

    [Fact]
    public void Go_PrintsTheChannel_Quit_EndsTheProgram()
    {
        Lines("click btn_Go");
        // The link is printed rather than opened, so the output text is the only place to check
        // it.
        Assert.Contains("OpenURL https://space.example/channel", output.ToString());
        // Host.Run returns false once Quit is clicked, which ends the host's loop.
        Assert.False(Host.Run("click btn_Quit"));
    }

    [Fact]
    public void Round_StartsWithHeartsJuiceSpeedAndJoystick()
    {
        Player player = StartRound().player;
        // A round opens with three hearts, juice text "0", moveSpeed 300 and currentHP 3. The
        // player's joystick must be the scene's VariableJoystick.
        Assert.Equal((3, "0", 300f, 3), (Hearts(), Texts("txt_JuiceNum").Single(), player.moveSpeed, player.currentHP));
        Assert.Same(Object.FindObjectOfType<VariableJoystick>(), player.joy);
    }

    [Fact]
    public void Boss_ThrowsEverySpawnTime_ItemsSpinFallAndGoBackToThePool()
    {
        GameManager game = StartRound();
        // With the player inactive, nothing catches the item, so it is free to fly and fall.
        game.player.gameObject.SetActive(false);
        // Pinning both angles to 90 makes the throw straight up. The item should keep x at 6
        // (rounded to three places for float error) and still rise faster than 5 after the wait.
        game.boss.minAngle = game.boss.maxAngle = 90;
        Lines("wait 2");
        Item item = Object.FindObjectOfType<Item>();
        Assert.Equal((6f, true), (MathF.Round(item.transform.position.x, 3), item.GetComponent<Rigidbody2D>().velocity.y > 5));
        Lines("wait 0.2");
        // A nonzero z angle shows the item spins while flying.
        Assert.NotEqual(0, item.transform.eulerAngles.z);
        Lines("wait 3.5");
        // After falling to y of -10 or lower, the item is deactivated rather than destroyed, so it
        // stays findable as pooled.
        Assert.Equal((false, true), (item.gameObject.activeSelf, item.transform.position.y <= -10));
    }

    [Fact]
    public void Catching_JuiceCounts_SuckerTakesAHeart()
    {
        GameManager game = StartRound();
        ThrowAtPlayer(game, -1);
        Lines("wait 2");
        // One juice catch raises juiceNum and its text to 1 and leaves HP at 3.
        Assert.Equal((1, 3, "1"), (game.juiceNum, game.player.currentHP, Texts("txt_JuiceNum").Single()));
        // Either clip name satisfies the pattern, so the test accepts whichever of the two is
        // played.
        Assert.Matches("play (多少带点臭|芦荟汁啊兄弟们)", output.ToString());
        ThrowAtPlayer(game, 100);
        Lines("wait 2");
        // A sucker leaves juice at 1 and takes one life, dropping HP and the visible hearts from 3
        // to 2.
        Assert.Equal((1, 2, 2), (game.juiceNum, game.player.currentHP, Hearts()));
        Assert.Matches("play (卧槽|皮搋子)", output.ToString());
    }

    [Fact]
    public void Dog_TakesAHeart_UnlessThePlayerIsStillImmune()
    {
        GameManager game = StartRound();
        // With speed 0, the dog stays wherever the test puts it.
        game.dog.moveSpeed = 0;
        void Meet()
        {
            // Stepping away to x 20 for a frame and then onto the player makes the pair start
            // overlapping again. The Physics2D stub sends OnTriggerEnter2D only at that start.
            game.dog.transform.position = new Vector3(20, -4.2f);
            Lines("wait 0.02");
            game.dog.transform.position = game.player.transform.position;
            Lines("wait 0.02");
        }
        Meet();
        Meet();
        // Two meetings in quick succession cost only one heart, because the player is immune right
        // after a hit.
        Assert.Equal((2, 2), (game.player.currentHP, Hearts()));
        Assert.Matches("play (这个狗像妖怪|唉我去海盗狗)", output.ToString());
        // After a wait of 1 the immunity has ended, so the third meeting takes HP from 2 to 1.
        Lines("wait 1");
        Meet();
        Assert.Equal(1, game.player.currentHP);
    }

    [Fact]
    public void W_JumpsOnlyFromTheFloor()
    {
        Player player = StartRound().player;
        // The first wait lets the player settle on the floor; W then lifts it above y -3.5.
        Lines("wait 0.5", "key W", "wait 0.1");
        Assert.True(player.transform.position.y > -3.5f);
        float speed = player.GetComponent<Rigidbody2D>().velocity.y;
        // A second W in the air must not add upward speed, so the vertical velocity only keeps
        // dropping.
        Lines("key W");
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.y < speed);
    }

    [Fact]
    public void Levels_RaiseSuckerChanceUpTo70_AndDogSpeed()
    {
        GameManager game = StartRound();
        game.player.gameObject.SetActive(false);
        (game.nextLevelTime, game.boss.suckerChance, game.dog.moveSpeed) = (1, 60, 2);
        Lines("wait 1");
        // One level takes the sucker chance from 60 to 65 and the dog speed from 2 to 2.3.
        Assert.Equal((65f, 2.3f), (game.boss.suckerChance, game.dog.moveSpeed));
        Lines("wait 1", "wait 1");
        // Two more levels would give 75, but the chance stops at 70.
        Assert.Equal(70, game.boss.suckerChance);
    }

    [Fact]
    public void Dog_WalksBetweenItsBounds_FacingWhereItGoes()
    {
        GameManager game = StartRound();
        game.player.gameObject.SetActive(false);
        Dog dog = game.dog;
        (dog.moveSpeed, dog.minXpos, dog.maxXpos) = (10, -5, -5);
        Lines("wait 4");
        Assert.InRange(dog.transform.position.x, -5.2f, -4.8f);
        dog.minXpos = dog.maxXpos = 5;
        Lines("wait 0.5");
        // Walking toward x 5 the dog faces right, shown as a localScale.x of -1; walking back left
        // sets it to 1.
        Assert.Equal(-1, dog.transform.localScale.x);
        dog.minXpos = dog.maxXpos = -5;
        Lines("wait 1.5");
        Assert.Equal(1, dog.transform.localScale.x);
    }

    [Fact]
    public void NoHeartsLeft_OverPanelStopsTime_SaveReStartAndQuitWork()
    {
        GameManager game = StartRound();
        ThrowAtPlayer(game, 100);
        // Throwing every 0.5 with only suckers takes all three hearts within the wait of 2.
        game.boss.spawnTime = 0.5f;
        Lines("wait 2");
        float time = game.gameTime;
        // The game-over panel stops time at scale 0, and txt_Time shows gameTime cut to whole
        // seconds. The juice label is looked up under its spelling txt_JiuceNum.
        Assert.Equal((0f, 0, "0", ((int)time).ToString()), (Time.timeScale, game.player.currentHP, Texts("txt_JiuceNum").Single(), Texts("txt_Time").Single()));
        // The name with a space is typed whole. The wait and the save must leave gameTime
        // unchanged while time is stopped.
        Lines("wait 1", "click btn_Save", "type input_Name Ann Lee", "click btn_Sure");
        Assert.Equal(time, game.gameTime);
        Lines("click btn_ReStart", "wait 0.1");
        game = GameManager.GetInstance();
        // ReStart brings time back to 1 and builds a new round with full HP and three hearts.
        Assert.Equal((1f, 3, 3), (Time.timeScale, game.player.currentHP, Hearts()));
        // With one heart left, a single sucker ends this round; quitting it unsaved must add
        // nothing, so the board holds only "Ann Lee".
        game.player.currentHP = 1;
        ThrowAtPlayer(game, 100);
        Lines("wait 2", "click btn_Quit", "wait 0.1", "click btn_Rank");
        Assert.Equal(new[] { "Ann Lee" }, Texts("Name"));
    }

    [Fact]
    public void Pause_StopsTime_CloseResumes_ReStartAndQuitWorkAsOnOverPanel()
    {
        GameManager game = StartRound();
        Lines("click btn_pause");
        // Pause sets the time scale to 0; the next line checks that Close resumes, and that
        // ReStart from the pause panel gives a new GameManager.
        Assert.Equal(0, Time.timeScale);
        Lines("click btn_Close", "click btn_pause", "click btn_ReStart", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.NotSame(game, GameManager.GetInstance());
        Lines("click btn_pause", "click btn_Quit", "wait 0.1");
        // Quit from pause returns to the menu with time running and no hearts on screen, and the
        // next round starts at full HP.
        Assert.Equal((1f, 0), (Time.timeScale, Hearts()));
        Assert.Equal(3, StartRound().player.currentHP);
    }

    [Fact]
    public void Joystick_InARound_RunsThePlayerThatWay_ReleaseStops()
    {
        Player player = StartRound().player;
        // A touch at (200, 200) dragged 50 to the right gives half deflection, 0.5.
        Lines("touch 200 200", "drag 250 200");
        Assert.Equal(0.5f, player.joy.Horizontal);
        float x = player.transform.position.x;
        Lines("wait 0.5");
        // Half deflection for 0.5 should move the player about 1.5 units, give or take 0.1.
        Assert.InRange(player.transform.position.x - x, 1.4f, 1.6f);
        // Running right plays the Run animation and flips localScale.x to -1.
        Assert.Equal((true, -1f), (player.GetComponent<Animator>().GetBool("Run"), player.transform.localScale.x));
        Lines("drag 100 400");
        // The drag from the press point is (-100, 200), longer than full deflection. It is scaled
        // to unit length: (-100, 200)/223.6 = (-0.447, 0.894).
        Assert.Equal((-0.447f, 0.894f), (MathF.Round(player.joy.Horizontal, 3), MathF.Round(player.joy.Vertical, 3)));
        Lines("release", "wait 0.1");
        // Release zeroes the input, stops the horizontal velocity and ends the Run animation.
        Assert.Equal((0f, 0f, false), (player.joy.Horizontal, player.GetComponent<Rigidbody2D>().velocity.x, player.GetComponent<Animator>().GetBool("Run")));
    }

    // A ring of radius 50 at (200, 200) under a joystick of that type.
    static Joystick Stick(Type type)
    {
        // The ring is 100 by 100, so its radius is 50, and its centre sits at the stick's (200,
        // 200).
        var stick = new GameObject("stick", typeof(RectTransform));
        stick.transform.position = new Vector3(200, 200);
        var ring = new GameObject("Background", typeof(RectTransform));
        ring.transform.SetParent(stick.transform);
        ((RectTransform)ring.transform).sizeDelta = new Vector2(100, 100);
        new GameObject("Handle", typeof(RectTransform)).transform.SetParent(ring.transform);
        return (Joystick)stick.AddComponent(type);
    }

    [Fact]
    public void JoystickModes_FixedStays_FloatingFollowsThePress_DynamicFollowsTheDrag()
    {
        // Indexing by (int)mode needs JoystickType to list Fixed, Floating and Dynamic in this
        // order. Each mode is tested on its own class and on VariableJoystick set to it.
        Type[] oneMode = { typeof(FixedJoystick), typeof(FloatingJoystick), typeof(DynamicJoystick) };
        foreach (JoystickType mode in Enum.GetValues<JoystickType>())
        foreach (Type type in new[] { oneMode[(int)mode], typeof(VariableJoystick) })
        {
            Joystick stick = Stick(type);
            if (stick is VariableJoystick variable)
                variable.joystickType = mode;
            // One frame runs first so the joystick sets itself up; at rest only the Fixed ring is
            // shown.
            Engine.Frame();
            GameObject ring = stick.transform.Find("Background").gameObject;
            Assert.Equal(mode == JoystickType.Fixed, ring.activeSelf);
            stick.OnPointerDown(new PointerEventData { position = new Vector2(300, 260) });
            float x = ring.transform.position.x;
            // A press at (300, 260) leaves the Fixed ring at x 200 and moves the other rings to
            // the press, x 300.
            Assert.Equal((mode == JoystickType.Fixed ? 200 : 300, true), (x, ring.activeSelf));
            stick.OnDrag(new PointerEventData { position = new Vector2(x + 125, ring.transform.position.y) });
            // A drag 125 right of the ring reads as full deflection 1. Only Dynamic moves the
            // ring, by 125 - 50 = 75, so the handle stays at the ring's edge.
            Assert.Equal((1f, mode == JoystickType.Dynamic ? 75 : 0), (stick.Horizontal, ring.transform.position.x - x));
            stick.OnPointerUp(new PointerEventData());
            // Release hides the ring again except in Fixed mode and resets the input to 0.
            Assert.Equal((mode == JoystickType.Fixed, 0f), (ring.activeSelf, stick.Horizontal));
        }
    }

    [Fact]
    public void JoystickPlayerExample_PushesTheBodyAlongXAndZ()
    {
        var example = new GameObject("ball", typeof(Rigidbody), typeof(JoystickPlayerExample)).GetComponent<JoystickPlayerExample>();
        (example.speed, example.variableJoystick, example.rb) = (100, (VariableJoystick)Stick(typeof(VariableJoystick)), example.GetComponent<Rigidbody>());
        Engine.Frame();
        // The press is 25 right of and 25 below the centre on a radius-50 ring, which reads as
        // (0.5, -0.5). The joystick's vertical drives z, so x and z come out equal and opposite.
        example.variableJoystick.OnPointerDown(new PointerEventData { position = new Vector2(225, 175) });
        Engine.Frame();
        Engine.Frame();
        // Rounding to four places allows for float error in the velocity sum.
        Assert.Equal((2f, 0f, -2f), (MathF.Round(example.rb.velocity.x, 4), example.rb.velocity.y, MathF.Round(example.rb.velocity.z, 4)));
    }

    [Fact]
    public void Sound_MusicLoopsAcrossScenes_SoundsPlayAtSoundValue_EveryClipIsThere()
    {
        // Every sound clip the game plays must load from Resources/Music/Sound.
        foreach (string clip in new[] { "快速唰", "卧槽", "皮搋子", "多少带点臭", "芦荟汁啊兄弟们", "这个狗像妖怪", "唉我去海盗狗" })
            Assert.NotNull(Resources.Load<AudioClip>("Music/Sound/" + clip));
        Lines("click btn_Setting", "slide Slider_ClipValue 0.5", "click btn_Close");
        StartRound();
        // Music starts at volume 1, because only the clip slider was moved.
        Assert.Contains("play GMR - FC - 玛丽医生 - BGM volume 1", output.ToString());
        AudioSource music = Object.FindObjectsOfType<AudioSource>().Single(s => s.isPlaying);
        Lines("wait 2");
        // A throw's sound plays at the clip value 0.5 set on the menu.
        Assert.Contains("play 快速唰 volume 0.5", output.ToString());
        Lines("click btn_pause", "click btn_Quit", "wait 0.1", "click btn_Setting", "slide Slider_MusicValue 0.2");
        // The music source must outlive the trip back to the menu. The bool test on the Unity
        // Object is true only while it is not destroyed, and it must still loop and follow the
        // music slider to 0.2.
        Assert.Equal((true, true, 0.2f), (music && music.isPlaying, music.loop, music.volume));
        Lines("click btn_Close", "click btn_Start", "wait 0.1");
        Assert.Contains("play GMR - FC - 玛丽医生 - BGM volume 0.2", output.ToString());
    }
}
