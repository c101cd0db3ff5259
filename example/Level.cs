/*
 * Builds the game's scene in a fixed order and gives the host calls to drive it. The constructor
 * first empties the engine's static scene, clock and input. It then creates each object with its
 * scripts, filling non-public fields through Set, and ends with one Engine.Frame so every script's
 * Start has run before a caller touches the level. Frames, Hold, RunUntil and Trace then advance
 * the shared clock frame by frame, while Enter, Exit, Land and Leave hand trigger and collision
 * messages straight to the player or a platform.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/* The game's level, built on an empty scene as the engine's scene loading would build it: each
 * object with its scripts, their serialized fields set by reflection. The host's part, raising
 * the messages that physics would raise, is here too.
 */
public class Level
{
    public readonly GameObject player, right, left;
    public readonly ColorShifting colorShifting;
    public readonly GrabCollectible grabCollectible;
    public readonly Canvas instructions, collectiblesCanvas;
    public readonly Animator cameraRig;
    public readonly CameraController cameraController;
    /// <summary>
    /// Six slots; the loop below fills every one, each with a distinct name so GameObject.Find can
    /// tell which are left.
    /// </summary>
    public readonly GameObject[] collectibles = new GameObject[6];
    public readonly GameObject flipTrigger, puzzle2Respawn, mainRespawn, resetStillLeft, resetStillRight, cameraSwitcher;
    public readonly GameObject down, up, upRight, rising, sliding, checkerBoard;
    /// <summary>
    /// These two instances are shared by the CheckerBoard's fields and its renderer, so callers can
    /// compare renderer.material against black or white by reference.
    /// </summary>
    public readonly Material black = new Material { name = "black" }, white = new Material { name = "white" };
    public readonly QuitGame quitGame;

    public Level()
    {
        // Without this, objects of an earlier Level would stay in the static scene and keep
        // getting frames, and the clock and axes would carry over.
        Engine.Clear();
        instructions = new GameObject("Instructions").AddComponent<Canvas>();
        collectiblesCanvas = new GameObject("Collectibles").AddComponent<Canvas>();
        collectiblesCanvas.gameObject.SetActive(false);
        cameraRig = new GameObject("Camera Rig").AddComponent<Animator>();
        cameraController = new GameObject("Main Camera").AddComponent<CameraController>();

        // the player and its two halves: child 0 the right, child 1 the left
        player = new GameObject("Player");
        right = Place(new GameObject("Right"), 0.5f, 0, 0);
        left = Place(new GameObject("Left"), -0.5f, 0, 0);
        // Children keep the order they were parented in, so parenting right first is what makes it
        // child 0; SetParent keeps world positions, so the halves stay at x 0.5 and -0.5.
        right.transform.SetParent(player.transform);
        left.transform.SetParent(player.transform);

        colorShifting = player.AddComponent<ColorShifting>();
        // GameTests expects five frames of Vertical 1 after StartGame to move z by 0.5, which
        // matches speed 5 × deltaTime 0.02 × 5 frames.
        Set(colorShifting, "speed", 5f);
        colorShifting.instrPage = instructions;
        colorShifting.collectibles = collectiblesCanvas;

        grabCollectible = player.AddComponent<GrabCollectible>();
        grabCollectible.score = new GameObject("Score").AddComponent<Text>();
        grabCollectible.youWin = new GameObject("You Win").AddComponent<Text>();
        grabCollectible.youWin.text = "YOU WIN!";
        grabCollectible.youWin.gameObject.SetActive(false);
        grabCollectible.soundFX = player.AddComponent<AudioSource>();

        var triggerInteractions = player.AddComponent<TriggerInteractions>();
        Set(triggerInteractions, "mainRespawnPoint", Place(new GameObject("Main Respawn Point"), -2, 1, 0).transform);
        Set(triggerInteractions, "secondPuzzleRespawnPoint", Place(new GameObject("Puzzle 2 Respawn Point"), 20, 1, 0).transform);
        triggerInteractions.animator = cameraRig;
        player.AddComponent<CinemachineSwitcher>().animator = cameraRig;
        player.AddComponent<ResetStill>();

        // the triggers
        for (int i = 0; i < collectibles.Length; i++)
        {
            // For i from 0 to 5: Collectible 1 at (3, 0, 10) up to Collectible 6 at (8, 0, 10),
            // all tagged Collectible.
            collectibles[i] = Trigger("Collectible " + (i + 1), "Collectible", 3 + i, 10);
        }
        // No physics runs, so a trigger's position matters only where a script reads it; Program
        // and GameTests leave this one from z below or above 1.5 to decide whether Space flips.
        flipTrigger = Trigger("Flip Trigger", "flipTrigger", 0, 1.5f);
        puzzle2Respawn = Trigger("Puzzle 2 Respawn", "Puzzle2Respawn", 20, -10);
        mainRespawn = Trigger("Main Respawn", "MainRespawn", 0, -10);
        resetStillLeft = Trigger("Reset Still Left", "ResetStillLeft", -1, 0);
        resetStillRight = Trigger("Reset Still Right", "ResetStillRight", 1, 0);
        cameraSwitcher = Trigger("Camera Switcher", "CameraSwitcher", 10, 0);

        // the moving platforms
        down = Place(new GameObject("Down Platform"), 0, 2, 30);
        Set(down.AddComponent<BringPlayerDown>(), "verticalStop", 1f);
        up = Place(new GameObject("Up Platform"), 0, 0, 40);
        var bringPlayerUp = up.AddComponent<BringPlayerUp>();
        Set(bringPlayerUp, "horizontalStop", 39f);
        Set(bringPlayerUp, "verticalStop", 1f);
        upRight = Place(new GameObject("Up Right Platform"), 10, 0, 50);
        var bringPlayerUpRight = upRight.AddComponent<BringPlayerUpRight>();
        Set(bringPlayerUpRight, "horizontalStop", 9f);
        Set(bringPlayerUpRight, "verticalStop", 1f);
        rising = Place(new GameObject("Rising Platform"), 0, 0, 60);
        Set(rising.AddComponent<RisingPlatform>(), "riseSpeed", 0.5f);
        sliding = Place(new GameObject("Sliding Walls"), 0, 0, 70);
        sliding.AddComponent<SlidingWalls>();
        checkerBoard = Place(new GameObject("Checker Board"), 0, 0, 80);
        // The renderer starts black; with start 20 and interval 0.5, GameTests expects white by
        // 20.02 s, with the collider off, and black again by 20.52 s.
        checkerBoard.AddComponent<Collider>();
        checkerBoard.AddComponent<MeshRenderer>().material = black;
        var checker = checkerBoard.AddComponent<CheckerBoard>();
        Set(checker, "black", black);
        Set(checker, "white", white);
        Set(checker, "start", 20f);
        Set(checker, "interval", 0.5f);

        quitGame = new GameObject("Quit Button").AddComponent<QuitGame>();

        // the first frame starts the scripts
        Engine.Frame();
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    // holds the axis at value for the frames, then lets it go
    public void Hold(string axisName, float value, int frames)
    {
        Input.SetAxis(axisName, value);
        Frames(frames);
        // Axes keep their value until set again, so without this reset the input would go on
        // acting in later frames.
        Input.SetAxis(axisName, 0);
    }

    // runs frames until done, within a bound; returns the frames run
    public int RunUntil(Func<bool> done)
    {
        int frames = 0;
        // done is checked before each frame, so 0 comes back when it already holds; the bound of
        // 10000 frames is 200 s of game time, and 10000 comes back if done never holds.
        for (; frames < 10000 && !done(); frames++)
        {
            Engine.Frame();
        }
        return frames;
    }

    // what read gives after each of the frames
    public List<float> Trace(int frames, Func<float> read)
    {
        var values = new List<float>();
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
            values.Add(read());
        }
        return values;
    }

    /// <summary>
    /// The collider passed is the one Trigger added, so a script can read the trigger's tag through
    /// it; the message goes to the player's scripts, not to the trigger's.
    /// </summary>
    public void Enter(GameObject trigger) => player.SendMessage("OnTriggerEnter", trigger.GetComponent<Collider>());
    public void Exit(GameObject trigger) => player.SendMessage("OnTriggerExit", trigger.GetComponent<Collider>());

    // the player lands on the platform, one unit above it
    public void Land(GameObject platform)
    {
        player.transform.position = platform.transform.position + new Vector3(0, 1, 0);
        platform.SendMessage("OnCollisionEnter", new Collision { gameObject = player });
    }

    public void Leave(GameObject platform) => platform.SendMessage("OnCollisionExit", new Collision { gameObject = player });

    private static GameObject Place(GameObject obj, float x, float y, float z)
    {
        obj.transform.position = new Vector3(x, y, z);
        return obj;
    }

    private static GameObject Trigger(string name, string tag, float x, float z)
    {
        var trigger = Place(new GameObject(name), x, 0, z);
        trigger.tag = tag;
        trigger.AddComponent<Collider>();
        return trigger;
    }

    private static void Set(object script, string field, object value)
    {
        var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
        // Only non-public instance fields declared on the script's own type are found; any other
        // name makes GetField return null and this line throw.
        script.GetType().GetField(field, flags).SetValue(script, value);
    }
}
