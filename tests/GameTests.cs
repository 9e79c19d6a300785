// The jobs of the 14 scripts, run as typed lines through the example's scenes and the stand-in's frame.
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Test parallelization is disabled because every test shares static state: the redirected console,
/// Example's lists, the engine's scene list and Time.
/// </summary>
public class GameTests
{
    private readonly StringWriter _console = new StringWriter();

    public GameTests()
    {
        // Each test captures its own output and starts again from the main menu, scene 0.
        System.Console.SetOut(_console);
        Example.Start();
    }

    /// <summary>
    /// Runs the lines as typed and returns the status after the last one; with no lines it returns
    /// the current status.
    /// </summary>
    private static string Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Example.Run(line);
        }
        return Example.Status();
    }

    /// <summary>
    /// Counts matches across all output since the test began, so counts add up over the test's Run
    /// calls.
    /// </summary>
    private int Count(string pattern) => Regex.Matches(_console.ToString(), pattern).Count;

    private static int Scene => SceneManager.GetActiveScene().buildIndex;
    private static Transform Player => Example.player.transform;
    private static Animator Animator => Player.GetComponent<Animator>();
    private static bool Flipped => Player.GetComponent<SpriteRenderer>().flipX;

    /// <summary>
    /// Moves the player directly without walking; contacts and rays see the new position on the
    /// next frame.
    /// </summary>
    private static void Put(float x, float y) => Player.position = new Vector3(x, y, 0);

    [Fact]
    public void PlayLoadsTheLevelWithTheTextsOfItemNumberToPass()
    {
        Run("play");
        Assert.Equal(1, Scene);
        // The 2 in the text is the ItemNumberToPass set when the level was built.
        GameObject notEnough = Example.ui.Find(shown => shown.name == "Not Enough Items");
        Assert.Equal("Not Enough Items\n You Need 2 Items\n to Pass the Level", notEnough.transform.GetComponentInChildren<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void CreditsLoadsSceneTwoWhoseMenuOpensOnEscape()
    {
        Run("credits", "menu");
        Assert.Equal(2, Scene);
        Run("esc", "menu");
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void QuitStopsPlay()
    {
        Run("quit");
        Assert.True(Example.quit);
        Example.Start();
        Run("credits", "esc", "quit");
        Assert.True(Example.quit);
    }

    [Fact]
    public void WalkMovesFlipsAnimatesAndSteps()
    {
        Run("play", "right 4");
        // Speed 5 over 0.1 s frames moves the player 0.5 a frame, so four frames go from 0 to 2,
        // and the walk sound fires on frames 2 and 4.
        Assert.Equal(2f, Player.position.x);
        Assert.True(Flipped);
        Assert.Equal(1f, Animator.GetFloat("Move"));
        Assert.Equal(2, Count("Sound: walk"));
        Run("left 1");
        Assert.Equal(1.5f, Player.position.x);
        Assert.False(Flipped);
        // Idling keeps the last facing and sets Move back to 0, and no walk sound plays.
        Run("wait 10");
        Assert.False(Flipped);
        Assert.Equal(0f, Animator.GetFloat("Move"));
        Assert.Equal(2, Count("Sound: walk"));
    }

    [Fact]
    public void JumpAndSniffOnGround()
    {
        Run("play", "jump");
        // 300 is the _jumpHight set for the level, added straight to velocity.
        Assert.Equal(300f, Player.GetComponent<Rigidbody2D>().velocity.y);
        Assert.True(Animator.GetBool("Jumping"));
        Run("sniff");
        Assert.False(Animator.GetBool("Jumping"));
        Assert.True(Animator.GetBool("Sniffing"));
        Run("wait 1");
        Assert.False(Animator.GetBool("Sniffing"));
    }

    [Fact]
    public void WithoutGroundJumpAndSniffDoNothing()
    {
        Run("play");
        // At x -10 the player is past the ground's left end at -5.
        Put(-10, 1);
        Run("wait 1", "jump", "sniff");
        Assert.Equal(0f, Player.GetComponent<Rigidbody2D>().velocity.y);
        Assert.False(Animator.GetBool("Jumping") || Animator.GetBool("Sniffing"));
    }

    [Fact]
    public void SniffRevealsAndHidesOnlyInsideItsArea()
    {
        Run("play", "sniff");
        // At x 0 the player is in no sniff area, so sniffing plays no sound.
        Assert.Equal(0, Count("Sound: sniff"));
        // Sixteen frames take the player 8 units to x 8, inside the crate's area from 7 to 9.
        Assert.DoesNotContain("Hidden Crate", Run("right 16"));
        Assert.Contains("Hidden Crate", Run("sniff"));
        // At y 5 the player is above the ball's area, whose top is at 2.
        Put(12, 5);
        Assert.DoesNotContain("Hidden Ball", Run("sniff"));
        Put(12, 1);
        Assert.Contains("Hidden Ball", Run("sniff"));
        // Eight more frames reach x 16, inside the fake wall's area, where sniffing hides the
        // wall.
        Assert.DoesNotContain("Fake Wall", Run("right 8", "sniff"));
        Assert.Equal(3, Count("Sound: sniff"));
    }

    [Fact]
    public void LevelSoundsStartAndRandomOnesFollowEveryFiveToNineSeconds()
    {
        Run("play");
        Assert.Equal(1, Count("Sound: music\\s+Sound: ambience\\s+Sound: cages"));
        // The cages clip plays at the point set on Sound.
        GameObject cages = GameObject.scene.Find(found => found.name == "One shot audio");
        Assert.Equal(new Vector3(10, 3, 0), cages.transform.position);
        // No random sound comes within the first 48 frames after play, one comes by the next frame
        // and one more within the following 99.
        Run("wait 48");
        Assert.Equal(0, Count("Sound: (bark|howl|whine)"));
        Run("wait 1");
        Assert.Equal(1, Count("Sound: (bark|howl|whine)"));
        Run("wait 99");
        Assert.Equal(2, Count("Sound: (bark|howl|whine)"));
        Assert.NotEqual(0, Count("Sound: idle"));
    }

    [Fact]
    public void CollectingCountsOpensTheStoryAndCloseHidesIt()
    {
        Run("play");
        Collectable bone = Object.FindObjectOfType<Collectable>();
        // Six frames reach x 3, which touches the bone at 4 because the boxes overlap within 1
        // unit; Story 1 and its Close button show and the cursor unlocks.
        Assert.Contains("Items: 1 | shows: Fake Wall, Gameplay UI, Story 1, Close | cursor None", Run("right 6"));
        // Uses == so the destroyed bone compares equal to null.
        Assert.True(bone == null);
        Assert.Equal(1, Count("Sound: collect"));
        Assert.Contains("shows: Fake Wall, Gameplay UI | cursor Locked", Run("close"));
    }

    [Fact]
    public void OnlyThePlayerCollectsAndAFifthItemOpensNoStory()
    {
        Run("play");
        // A non-trigger stick touching the bone does not count as an item.
        new GameObject("Stick").AddComponent<Collider2D>().transform.position = new Vector3(4, 1, 0);
        Assert.Contains("Items: 0", Run("wait 1"));
        for (int item = 1; item <= 5; item++)
        {
            // A treat with no position sits at the origin, which overlaps the player at (0, 1);
            // items 1 to 4 open Story 1 to 4, and the fifth opens none.
            GameObject treat = new GameObject("Treat");
            treat.AddComponent<Collider2D>().isTrigger = true;
            treat.AddComponent<Collectable>();
            Assert.Equal(item < 5, Run("wait 1").Contains("Story " + item));
            Run("close");
        }
        Assert.Contains("Items: 5", Run());
    }

    [Fact]
    public void EndDoorOpensThePanelForTheItemsHeldAndNextLoadsTheCredits()
    {
        Run("play");
        // A stone touching the door does not open the end panel.
        new GameObject("Stone").AddComponent<Collider2D>().transform.position = new Vector3(21, 1, 0);
        Assert.DoesNotContain("End Level", Run("wait 1"));
        Put(20, 1);
        // At x 20 the player touches the door at 21. With no items the not-enough panel shows, and
        // "next" is unknown because its button is hidden.
        Assert.Contains("Not Enough Items \"Not Enough Items You Need 2 Items to Pass the Level\" | cursor None", Run("wait 1", "next"));
        // Five frames reach x 22.5, leaving the door's box; the panel hides and the cursor locks
        // again.
        Assert.DoesNotContain("End Level", Run("right 5"));
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // Two items meet the level's ItemNumberToPass, and walking back to x 20 enters the door
        // again.
        Example.player.items = 2;
        Assert.Contains("Enough Items \"Pay 2 Items to Pass to the Next Level\" | cursor None", Run("left 5"));
        Run("next");
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void PauseStopsTimeUntilResumeAndItsButtonsWork()
    {
        // With timeScale 0 deltaTime is 0, so walking and waiting change nothing and no random
        // sound comes; the Walk Hint stays because the player is still in its zone.
        Assert.Contains("player (0, 1) | Items: 0 | shows: Fake Wall, Gameplay UI, Pause Menu, Resume, Main Menu, Quit, Walk Hint | cursor None | time scale 0", Run("play", "esc", "right 4", "wait 60"));
        Assert.Equal(0, Count("Sound: (bark|howl|whine)"));
        // After resume, four frames move the player 2 units again.
        Assert.Contains("player (2, 1) | Items: 0 | shows: Fake Wall, Gameplay UI, Walk Hint | cursor Locked | time scale 1", Run("resume", "right 4"));
        Run("esc", "quit");
        Assert.True(Example.quit);
    }

    [Fact]
    public void LevelIsPlayableAfterPauseMenuMainMenuAndPlay()
    {
        Run("play", "esc", "menu");
        Assert.Equal(0, Scene);
        // The player moving 1 unit shows that time runs again in the reloaded level.
        Assert.Contains("player (1, 1) | Items: 0 | shows: Fake Wall, Gameplay UI, Pause Menu", Run("play", "right 2", "esc"));
    }

    [Fact]
    public void TutorialHintsShowWhileThePlayerIsInTheirZones()
    {
        Assert.Contains("Walk Hint", Run("play"));
        // Six frames take the player to x 3, out of the walk zone, and collect the bone, whose
        // story close then hides.
        Assert.DoesNotContain("Walk Hint", Run("right 6", "close"));
        // Ten frames reach x 8, inside the sniff zone from 6 to 10; ten more reach 13, outside it.
        Assert.Contains("Sniff Hint", Run("right 10"));
        Assert.DoesNotContain("Sniff Hint", Run("right 10"));
    }

    [Fact]
    public void MovingPlatformLoopsAndCarriesThePlayerWhileOnIt()
    {
        Run("play");
        Transform platform = Object.FindObjectOfType<MovingPlatform>().transform;
        // 16 frames is one leg of 4 units at 0.25 a frame.
        Run("wait 16");
        Assert.Equal(36f, platform.position.x);
        Run("wait 16");
        Assert.Equal(32f, platform.position.x);
        // After the first frame the platform is at 32.25 with the player parented to it; three
        // more frames take it to 33, and the player keeps its offset.
        Put(32, 1);
        Run("wait 1");
        Assert.Same(platform, Player.parent);
        float offset = Player.position.x - platform.position.x;
        Run("wait 3");
        Assert.Equal(33f + offset, Player.position.x);
        // Ten frames walk the player 5 units off the platform, which unparents it.
        Run("right 10");
        Assert.Null(Player.parent);
    }

    [Fact]
    public void ASecondGameManagerDestroysItselfAndTheFirstServes()
    {
        Run("play");
        GameManager first = GameManager.instance;
        // AddComponent sends Awake at once, so the second manager has already logged and destroyed
        // itself when the next line runs.
        GameManager second = new GameObject("Second").AddComponent<GameManager>();
        Assert.Equal(1, Count("Error - more than one Game Manager - additional GM destroyed"));
        Assert.True(second == null);
        Assert.Same(first, GameManager.instance);
        Assert.Contains("Pause Menu", Run("esc"));
    }
}
