// The host: plays the editor's part and the player's hands. It builds MainScene and GameScene in
// code, with the values the editor would have saved, and turns typed lines into input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Cleared by Application.quitting, which ends both Main's read loop and the frame loop in Run.
    /// </summary>
    static bool running;

    /// <summary>
    /// This sits in the static constructor, so it runs once per process and a second Boot does not
    /// add another handler.
    /// </summary>
    static Host() => Application.quitting += () => running = false;

    public static void Main()
    {
        Boot();
        string line;
        while (running && (line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Boot()
    {
        // Reset kills every object and forgets the scenes, so Boot starts a fresh world. The order
        // of adding sets the build indices: MainScene is 0 and GameScene is 1.
        Engine.Reset();
        Engine.AddScene("MainScene", BuildMainScene);
        Engine.AddScene("GameScene", BuildGameScene);
        SceneManager.LoadScene(0);
        // Start runs only inside a Frame after its object exists, and Frame builds a pending scene
        // only at its end, so after these two frames MainScene's scripts have started.
        Engine.Frame();
        Engine.Frame();
        // This is set last, once the world exists; Main and Run stop stepping frames while it is
        // false.
        running = true;
    }

    static void BuildMainScene()
    {
        // AddComponent sends Awake at once, so Awake sees the field defaults and only Start and
        // later calls see these values; the same holds for every object built below.
        MainManager main = new GameObject("MainManager").AddComponent<MainManager>();
        (main.speed, main.maxHP) = (300, 3);
    }

    static void BuildGameScene()
    {
        GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
        (game.nextLevelTime, game.suckerChance) = (10, 20);
        new GameObject("PoolManager", typeof(PoolManager));

        // Layer 8 marks the ground. The player's groundLayer below is the mask 1 << 8 = 256, which
        // keeps only this layer.
        var floor = new GameObject("Floor", typeof(BoxCollider2D)) { layer = 8 };
        floor.transform.position = new Vector3(0, -5);
        floor.GetComponent<BoxCollider2D>().size = new Vector2(30, 1);

        // The constructor adds components in the order given, so Player's Awake runs after
        // Rigidbody2D, BoxCollider2D and Animator are already on the object.
        Player player = new GameObject("Player", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator), typeof(Player)).GetComponent<Player>();
        player.transform.position = new Vector3(-3, -4);
        // This is a local offset: with the player at (-3, -4), the foot sits at (-3, -4.5) in the
        // world and moves with the player.
        Child(player, "foot", new Vector3(0, -0.5f));
        (player.jumpForce, player.footRayDis, player.groundLayer, player.damageColdTime) = (500, 0.1f, 1 << floor.layer, 1);

        Boss boss = new GameObject("Boss", typeof(Animator), typeof(Boss)).GetComponent<Boss>();
        boss.transform.position = new Vector3(7, 2);
        Child(boss, "SpawnPos", new Vector3(-1, 0));
        // SetTrigger("Throw") sends this method name to Boss's behaviours. Send looks it up
        // exactly as spelled and does nothing if no method has that name.
        boss.GetComponent<Animator>().clipEvents["Throw"] = "SapwnItem";
        (boss.spawnTime, boss.minAngle, boss.maxAngle) = (2, 100, 160);

        // The initializer sets the tag after the constructor has already run Dog's Awake, so Awake
        // still sees "Untagged".
        Dog dog = new GameObject("Dog", typeof(BoxCollider2D), typeof(Dog)) { tag = "Dog" }.GetComponent<Dog>();
        dog.transform.position = new Vector3(-7, -4.2f);
        (dog.GetComponent<BoxCollider2D>().isTrigger, dog.GetComponent<BoxCollider2D>().size) = (true, new Vector2(1, 0.6f));
        (dog.moveSpeed, dog.minXpos, dog.maxXpos) = (2, -8, 8);
    }

    static void Child(Component parent, string name, Vector3 localPosition)
    {
        Transform child = new GameObject(name).transform;
        child.SetParent(parent.transform);
        child.localPosition = localPosition;
    }

    // Carries out one typed line and runs its frames; false once the game has quit.
    public static bool Run(string line)
    {
        // The split makes at most three parts, so text after the second space stays whole: "type
        // input_Name Big Tom" gives w[2] = "Big Tom".
        string[] w = line.Trim().Split(' ', 3);
        // Every line, an unknown one too, advances one frame unless wait changes the count.
        int frames = 1;
        switch (w[0])
        {
            // Find prints a note and returns null when nothing matches, and ?. then skips the
            // action.
            case "click": Find<Button>(w[1])?.onClick.Invoke(); break;
            case "type": Find<InputField>(w[1])?.text = w.Length > 2 ? w[2] : ""; break;
            case "slide": Find<Slider>(w[1])?.value = Number(w[2]); break;
            // The name is case-insensitive, and a name that is not a KeyCode throws. The key
            // counts as down for the next frame only, because Frame clears Input.down at its end.
            case "key": Input.Press(Enum.Parse<KeyCode>(w[1], true)); break;
            // This takes the newest active Joystick; w[1] and w[2] are the screen x and y.
            case "touch": Find<Joystick>()?.OnPointerDown(Pointer(w)); break;
            case "drag": Find<Joystick>()?.OnDrag(Pointer(w)); break;
            case "release": Find<Joystick>()?.OnPointerUp(new PointerEventData()); break;
            // Seconds become fixed steps: wait 1 gives 1 / 0.02 = 50 frames, and a zero or
            // negative wait runs none.
            case "wait": frames = (int)Math.Round(Number(w[1]) / Time.fixedDeltaTime); break;
            case "show": Show(); break;
            default: Console.WriteLine("unknown line: " + line); break;
        }
        // The loop stops as soon as a frame raises Application.quitting.
        for (; frames > 0 && running; frames--)
            Engine.Frame();
        return running;
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same whatever the machine's locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
    static PointerEventData Pointer(string[] w) => new() { position = new Vector2(Number(w[1]), Number(w[2])) };

    // The active one of that name, or of any; the newest, on top, where several are.
    static T Find<T>(string name = null) where T : Component
    {
        // Only active, undestroyed objects are searched; a null name matches any object.
        T found = Object.FindObjectsOfType<T>().LastOrDefault(c => name == null || c.name == name);
        if (found == null)
            Console.WriteLine($"no {typeof(T).Name} {name}");
        return found;
    }

    static void Show()
    {
        // Lists every active Transform with its path from the root, for example "Player/foot
        // (-3.00, -4.50, 0.00)", plus a Text's text or a Slider's value where present.
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
        {
            string path = t.name;
            for (Transform p = t.parent; p != null; p = p.parent)
                path = p.name + "/" + path;
            Text text = t.GetComponent<Text>();
            Slider slider = t.GetComponent<Slider>();
            Console.WriteLine($"{path} {t.position}{(text ? " text=" + text.text : "")}{(slider ? " value=" + slider.value : "")}");
        }
    }
}
