// The host's scenes: the build settings' three scenes built in code, their serialized fields set as the Inspector
// would. The README tells the level's layout.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Example
{
    /// <summary>
    /// The three buttons call the manager's methods directly and are clicked by typing play,
    /// credits and quit.
    /// </summary>
    private static void MainMenu()
    {
        MainMenuManager manager = new GameObject("Main Menu Manager").AddComponent<MainMenuManager>();
        Canvas canvas = Ui<Canvas>("Main Menu", null);
        Button("Play", canvas, "play", manager.NextLevel);
        Button("Credits", canvas, "credits", manager.Credits);
        Button("Quit", canvas, "quit", manager.Quit);
    }

    private static void Credits()
    {
        Ui<Canvas>("Credits", null);
        // The Menu canvas starts hidden, so its buttons cannot be clicked until Menu shows it; a
        // test opens it with esc.
        Canvas canvas = Ui<Canvas>("Menu", null, false);
        Menu menu = new GameObject("Menu").AddComponent<Menu>();
        Set(menu, "_gameplayMenu", canvas);
        Button("Main Menu", canvas, "menu", menu.MainMenu);
        Button("Quit", canvas, "quit", menu.Quit);
    }

    private static void Level()
    {
        // The ground is centred at 11.5 and is 33 wide, so it spans x from -5 to 28; a player
        // placed at -10 has no ground beneath it.
        Thing("Ground", 11.5f, 0, 33, 1, false).layer = 8;
        GameObject dog = Thing("Player", 0, 1, 1, 1, false);
        dog.tag = "Player";
        dog.layer = 10;
        dog.AddComponent<Rigidbody2D>();
        dog.AddComponent<SpriteRenderer>();
        dog.AddComponent<Animator>();
        dog.AddComponent<AudioSource>().clip = new AudioClip { name = "idle" };
        player = dog.AddComponent<Player>();
        // Set writes fields by reflection, so these names must match the scripts' field names
        // exactly, spelling included. With a wrong name GetField returns null, and the SetValue
        // call then throws.
        Set(player, "_speed", 5f, "_jumpHight", 300);
        dog.AddComponent<PlayerAnimation>();
        Sound sound = dog.AddComponent<Sound>();
        sound.ambientCages = new AudioClip { name = "cages" };
        sound.ambientCagesPosition = new Vector3(10, 3, 0);
        GameObject speakers = new GameObject("Audio");
        // audioList is filled in this order, so each clip's index in the list is its position in
        // this array; the unused entries hold the later clips at their indexes.
        foreach (string clip in new[] { "music", "ambience", "sniff", "unused", "walk", "unused", "bark", "unused", "howl", "whine", "collect" })
        {
            AudioSource source = speakers.AddComponent<AudioSource>();
            source.clip = new AudioClip { name = clip };
            sound.audioList.Add(source);
        }

        // Trigger boxes are given by centre and size: the walk zone covers x -2 to 2, the first
        // bone sits at 4, the sniff zone covers 6 to 10 and the door is at 21.
        Thing("Walk Tutorial", 0, 1, 4, 3, true).AddComponent<WalkTutorial>();
        Thing("Bone", 4, 1, 1, 1, true).AddComponent<Collectable>();
        Thing("Sniff Tutorial", 8, 1, 4, 3, true).AddComponent<SniffTutorial>();
        // Corners are given left, bottom, right, top: the crate's area spans x 7 to 9, the ball's
        // spans 11 to 13 and y up to 2, and the fake wall's spans 15 to 17.
        Sniffing<Sniffable>("Hidden Crate", 7, 0, 9, 0, false);
        Sniffing<SniffableY>("Hidden Ball", 11, 0, 13, 2, false);
        Sniffing<Unsniff>("Fake Wall", 15, 0, 17, 0, true);
        Thing("End Door", 21, 1, 1, 3, true).AddComponent<EndDoor>();
        Thing("Bone", 25, 1, 1, 1, true).AddComponent<Collectable>();
        GameObject platform = Thing("Moving Platform", 32, 0, 4, 1, false);
        platform.layer = 8;
        // The platform shuttles between points at 32 and 36; a test expects it at 36 after 16
        // frames and back at 32 after 16 more.
        Set(platform.AddComponent<MovingPlatform>(), "_checkPointsList", new List<Transform> { Point(32, 0), Point(36, 0) }, "_moveSpeed", 2.5f);

        GameManager manager = new GameObject("Game Manager").AddComponent<GameManager>();
        Canvas hud = Ui<Canvas>("Gameplay UI", null);
        _items = Ui<Text>("Items", hud);
        _items.text = "Items: 0";
        Canvas pause = Ui<Canvas>("Pause Menu", null, false);
        Menu menu = new GameObject("Menu").AddComponent<Menu>();
        Set(menu, "_gameplayMenu", pause);
        Button("Resume", pause, "resume", () => manager.PauseMode(false));
        Button("Main Menu", pause, "menu", menu.MainMenu);
        Button("Quit", pause, "quit", manager.Quit);
        Canvas end = Ui<Canvas>("End Level", null, false);
        Button enough = Button("Enough Items", end, "next", manager.NextLevel, false);
        // With no word and no action, this button can never be clicked from a typed line.
        Button notEnough = Button("Not Enough Items", end, null, null, false);
        // The two button labels are Text children of their buttons, so Status quotes them when
        // their panel shows.
        Set(manager, "_gameplayUI", hud, "_gameplayMenu", pause, "_gameplayEndLevel", end, "_itemsText", _items,
            "_enoughItems", enough, "_enoughItemsText", Ui<Text>("Text", enough), "_notEnoughItems", notEnough,
            "_notEnoughItemsText", Ui<Text>("Text", notEnough), "UITutorialWalk", Ui<Image>("Walk Hint", hud, false),
            "UITutorialSniff", Ui<Image>("Sniff Hint", hud, false), "ItemNumberToPass", 2);
        // Story i+1 gets a Close button wired to TurnOff i+1. All four close buttons share the
        // word close, and Run clicks whichever one is showing.
        System.Action[] turnOff = { manager.TurnOff1, manager.TurnOff2, manager.TurnOff3, manager.TurnOff4 };
        for (int i = 0; i < 4; i++)
        {
            Image story = Ui<Image>("Story " + (i + 1), hud, false);
            Set(manager, "Story" + (i + 1) + "IMG", story);
            Button("Close", story, "close", turnOff[i]);
        }
    }

    // Sets serialized fields, public or private, from name and value pairs, as the Inspector does.
    private static void Set(object target, params object[] fields)
    {
        // Fields come as name, value pairs, so an odd count leaves the last name without a value
        // and indexing fields[i + 1] fails.
        for (int i = 0; i < fields.Length; i += 2)
        {
            target.GetType().GetField((string)fields[i], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, fields[i + 1]);
        }
    }

    private static GameObject Thing(string name, float x, float y, float width, float height, bool trigger)
    {
        GameObject thing = new GameObject(name);
        thing.transform.position = new Vector3(x, y, 0);
        Collider2D box = thing.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return thing;
    }

    private static Transform Point(float x, float y)
    {
        Transform point = new GameObject("Point").transform;
        point.position = new Vector3(x, y, 0);
        return point;
    }

    // A sniff area from corner A to corner B, and the object it shows or hides.
    private static void Sniffing<T>(string name, float left, float bottom, float right, float top, bool shown) where T : Component, new()
    {
        GameObject hidden = new GameObject(name);
        // Only the hidden object enters ui, so the status line lists it while it is active;
        // positionA is the bottom-left corner and positionB the top-right.
        hidden.SetActive(shown);
        ui.Add(hidden);
        Set(new GameObject(typeof(T).Name).AddComponent<T>(), "positionA", Point(left, bottom), "positionB", Point(right, top), "invisableObject", hidden);
    }

    private static T Ui<T>(string name, Component parent, bool active = true) where T : Component, new()
    {
        GameObject shown = new GameObject(name);
        // A null parent makes a top-level object; a child of an inactive parent is inactive in the
        // hierarchy, so buttons on hidden panels cannot be clicked.
        shown.transform.SetParent(parent?.transform);
        shown.SetActive(active);
        // Texts stay out of ui, so they appear in the status only as button labels.
        if (typeof(T) != typeof(Text))
        {
            ui.Add(shown);
        }
        return shown.AddComponent<T>();
    }

    private static Button Button(string name, Component parent, string word, System.Action click, bool active = true)
    {
        Button button = Ui<Button>(name, parent, active);
        clicks.Add((word, button.gameObject, click));
        return button;
    }
}
