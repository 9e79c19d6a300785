// The host: it does the engine's part for the game's scripts. It loads the scenes that Scenes.cs builds, turns
// each typed line into key presses, a held axis or a button click, runs the frames and prints one status line.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Example
{
    // What the status line lists while it shows: the loaded scene's canvases, images, buttons and sniffable objects;
    // and the word that clicks each button.
    public static readonly List<GameObject> ui = new List<GameObject>();
    /// <summary>
    /// Filled by Button in Scenes.cs; an entry with a null action can never fire, because Run
    /// reports a match with no action as unknown.
    /// </summary>
    private static readonly List<(string word, GameObject button, System.Action click)> clicks = new List<(string, GameObject, System.Action)>();
    public static Player player;
    private static Text _items;
    /// <summary>
    /// _walking and _clipTime time the animation events in Frame; _clipTime restarts at 0 on each
    /// scene load and on each switch between walking and idle.
    /// </summary>
    private static bool _walking;
    private static float _clipTime;
    public static bool quit;

    static Example()
    {
        // Application.Quit only raises this event, so the handler is what ends the read loop in
        // Main.
        Application.quitting += () => quit = true;
    }

    public static void Main()
    {
        Start();
        System.Console.WriteLine(Status());
        string line;
        while (!quit && (line = System.Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start()
    {
        // Cleared first so that calling Start again, as every test does, does not append a second
        // set; index 0 is the main menu, 1 the level, 2 the credits.
        SceneManager.buildSettings.Clear();
        SceneManager.buildSettings.AddRange(new[] { Scene(MainMenu), Scene(Level), Scene(Credits) });
        // A pause left over from an earlier run would keep timeScale at 0, so it is reset along
        // with quit before the menu loads.
        quit = false;
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// LoadScene calls this after destroying the old objects, so the lists and player of the
    /// previous scene are dropped before the new scene adds its own.
    /// </summary>
    private static System.Action Scene(System.Action build) => () =>
    {
        ui.Clear();
        clicks.Clear();
        player = null;
        _clipTime = 0;
        build();
    };

    public static void Run(string line)
    {
        // A command is one word, or one word and a whole number. Anything else, such as "left x"
        // or three words, becomes the empty command, which matches no case and no button. Example:
        // "right 4" gives right with count 4, and "right" alone keeps count 1.
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        int count = 1;
        string command = words.Length == 1 || words.Length == 2 && int.TryParse(words[1], out count) ? words[0] : "";
        switch (command)
        {
            case "left": Frames(count, -1); break;
            case "right": Frames(count, 1); break;
            case "wait": Frames(count, 0); break;
            case "jump": Press(KeyCode.Space); break;
            case "sniff": Press(KeyCode.E); break;
            case "esc": Press(KeyCode.Escape); break;
            default:
                // A button fires only while it is active in the hierarchy, so a shared word picks
                // the showing one; with no match, FirstOrDefault gives a default tuple whose click
                // is null.
                var click = clicks.FirstOrDefault(c => c.word == command && c.button.activeInHierarchy);
                if (click.click == null)
                {
                    System.Console.WriteLine("unknown command, or its button is not showing: " + line);
                    return;
                }
                click.click();
                // One frame after the click lets a scene it loaded run Start and its first Update
                // before the status prints.
                Frame();
                break;
        }
        System.Console.WriteLine(Status());
    }

    private static void Frames(int count, float axis)
    {
        // The axis is held for count frames and then released, so later frames read 0; a count of
        // 0 runs no frame.
        Input.horizontal = axis;
        for (int i = 0; i < count; i++)
        {
            Frame();
        }
        Input.horizontal = 0;
    }

    private static void Press(KeyCode key)
    {
        // The key counts as pressed for this one frame only, because Engine.Frame clears the
        // pressed keys at its end.
        Input.Press(key);
        Frame();
    }

    // One frame, then the animation events: the walk clip steps every 0.2 s, the idle clip ends every 2 s.
    private static void Frame()
    {
        Engine.Frame();
        // There are no animation events in the menus or while paused.
        if (player == null || Time.timeScale == 0)
        {
            return;
        }
        bool walking = Input.horizontal != 0;
        if (walking != _walking)
        {
            _walking = walking;
            _clipTime = 0;
        }
        _clipTime += Time.deltaTime;
        // The 0.01 margin absorbs float drift from adding 0.1 each frame. Walking fires on every
        // second frame, so "right 4" plays two walk sounds; idle fires on every twentieth frame.
        if (_clipTime >= (walking ? 0.2f : 2f) - 0.01f)
        {
            _clipTime = 0;
            if (walking)
            {
                player.AnimationSound();
            }
            else
            {
                player.GetComponent<Sound>().IdleSound();
            }
        }
    }

    public static string Status()
    {
        // Only the level sets player, so the menus show no position or items.
        string level = player == null ? "" : " | player (" + player.transform.position.x + ", " + player.transform.position.y + ") | " + _items.text;
        string shows = string.Join(", ", ui.Where(shown => shown.activeInHierarchy).Select(Describe));
        string status = "scene " + SceneManager.GetActiveScene().buildIndex + level + " | shows: " + shows + " | cursor " + Cursor.lockState + " | time scale " + Time.timeScale;
        if (player == null)
        {
            return status;
        }
        Animator animator = player.GetComponent<Animator>();
        return status + " | flipX " + player.GetComponent<SpriteRenderer>().flipX + ", Move " + animator.GetFloat("Move") + ", Jumping " + animator.GetBool("Jumping")
            + ", Sniffing " + animator.GetBool("Sniffing") + ", velocity y " + player.GetComponent<Rigidbody2D>().velocity.y;
    }

    private static string Describe(GameObject shown)
    {
        // Only buttons get a quoted label, taken from the first Text on them or their children,
        // with line breaks turned into spaces and double spaces halved.
        Text label = shown.GetComponent<Button>() == null ? null : shown.transform.GetComponentInChildren<Text>();
        return label == null ? shown.name : shown.name + " \"" + label.text.Replace("\n", " ").Replace("  ", " ") + "\"";
    }
}
