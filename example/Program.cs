/*
 * Builds one Level and plays it through in a single run: each section sets input or raises a
 * message, runs frames, then prints the action and the resulting state with Step. State carries
 * over between sections, so player position, canFlip, the collectible count and the clock each
 * depend on every step before. Reordering sections changes what later steps print.
 */
using System;
using System.Linq;
using UnityEngine;

// The start: builds the level, then plays every part of the game as the engine and a player would.
var level = new Level();
var player = level.player.transform;
var colorShifting = level.colorShifting;
var renderer = level.checkerBoard.GetComponent<MeshRenderer>();
var checkerCollider = level.checkerBoard.GetComponent<Collider>();
Application.quitting += () => Console.WriteLine("Quit: Application.quitting raised, the game ends");

void Step(string did, string state) => Console.WriteLine($"{did} -> {state}");
string Half(GameObject half) => half.activeSelf ? $"{half.transform.localScale.x:F2}" : "hidden";
string Split() => $"player {player.position}, stillMovement {colorShifting.stillMovement:F2}, right {Half(level.right)}, left {Half(level.left)}";
string Ride(GameObject platform) => $"platform {platform.transform.position}, player {player.position}";

// start
Input.SetAxis("Vertical", 1);
level.Frames(10);
Step("Vertical 1 for 10 frames before the start button", $"player {player.position}");
colorShifting.StartGame();
Step("StartGame clicked", $"instructions shown {level.instructions.gameObject.activeSelf}, collectibles shown {level.collectiblesCanvas.gameObject.activeSelf}");

// move and shift
level.Frames(10);
Step("Vertical 1 for 10 frames", $"player {player.position}");
Input.SetAxis("Vertical", 0);
Input.SetAxis("Horizontal", 1);
// The same 3, 3 and 2 frames as GameTests: the split moves to right 1.6 and left 0.4, then left
// hides at right 2, and only then does x grow.
level.Frames(3);
Step("Horizontal 1 for 3 frames", Split());
level.Frames(3);
Step("Horizontal 1 for 3 more frames", Split());
level.Frames(2);
Step("Horizontal 1 for 2 more frames", Split());
Input.SetAxis("Horizontal", 0);

// flip
level.Exit(level.flipTrigger);
Input.PressKey(KeyCode.Space);
level.Frames(1);
Step("left flipTrigger (z 1.5) on its near side, Space", $"canFlip {colorShifting.canFlip}, {Split()}");
level.Hold("Vertical", 1, 10);
level.Exit(level.flipTrigger);
Input.PressKey(KeyCode.Space);
level.Frames(1);
Step("Vertical 1 for 10 frames, left flipTrigger on its far side, Space", $"canFlip {colorShifting.canFlip}, {Split()}");

// collect five, and a trigger with another tag
foreach (var collectible in level.collectibles.Take(5))
{
    level.Enter(collectible);
}
level.Enter(level.flipTrigger);
// Destroyed objects leave the scene only at the end of a frame, so this frame is needed before
// counting what GameObject.Find still sees.
level.Frames(1);
Step("entered five Collectibles and the flipTrigger", $"\"{level.grabCollectible.score.text}\", sounds {level.grabCollectible.soundFX.plays}, " +
    $"collectibles in the scene {level.collectibles.Count(c => GameObject.Find(c.name) != null)}");

// respawn
level.Enter(level.puzzle2Respawn);
level.Frames(1);
Step("entered Puzzle2Respawn", Split());
level.Enter(level.mainRespawn);
level.Frames(1);
Step("entered MainRespawn", $"{Split()}, canFlip {colorShifting.canFlip}, camera {level.cameraRig.stateName}");

// reset the split
level.Exit(level.resetStillLeft);
level.Frames(1);
Step("left ResetStillLeft", Split());
level.Exit(level.resetStillRight);
level.Frames(1);
Step("left ResetStillRight", Split());

// camera switch
level.Enter(level.puzzle2Respawn);
level.Exit(level.cameraSwitcher);
Step("entered Puzzle2Respawn, left CameraSwitcher (x 10)", $"player {player.position}, camera {level.cameraRig.stateName}");
level.Hold("Horizontal", -1, 110);
level.Exit(level.cameraSwitcher);
Step("Horizontal -1 for 110 frames, left CameraSwitcher", $"player {player.position}, camera {level.cameraRig.stateName}");

// mouse look
Input.SetAxis("Mouse X", 10);
Input.SetAxis("Mouse Y", 5);
level.Frames(1);
Input.SetAxis("Mouse X", 0);
Input.SetAxis("Mouse Y", 0);
Step("Mouse X 10, Mouse Y 5 for a frame (speed 3)", $"camera angles {level.cameraController.transform.eulerAngles}");

// the platforms that carry the player
level.Land(level.down);
Step("player landed on BringPlayerDown (verticalStop 1)", Ride(level.down));
level.Frames(30);
Step("30 frames", Ride(level.down));
level.Leave(level.down);
Step("player left the platform", $"player parent {player.parent?.gameObject.name ?? "none"}");

level.Land(level.up);
level.Frames(50);
Step("player on BringPlayerUp (horizontalStop 39, verticalStop 1) for 50 frames", Ride(level.up));
level.Leave(level.up);

level.Land(level.upRight);
level.Frames(50);
Step("player on BringPlayerUpRight (horizontalStop 9, verticalStop 1) for 50 frames", Ride(level.upRight));
level.Leave(level.upRight);

// the platforms that move by themselves
var heights = level.Trace(140, () => level.rising.transform.position.y);
Step("RisingPlatform (riseSpeed 0.5, start y 0) for 140 frames", $"turned at y {heights.Max():F2} and {heights.Min():F2}, now {heights.Last():F2}");
var slides = level.Trace(200, () => level.sliding.transform.position.x);
Step("SlidingWalls (start x 0) for 200 frames", $"turned at x {slides.Max():F2} and {slides.Min():F2}, now {slides.Last():F2}");

// checker board
Step($"CheckerBoard (start 20 s, interval 0.5 s) at {Time.time:F2} s", $"material {renderer.material.name}, collider {checkerCollider.enabled}");
// 627 frames have run by now, so Time.time is about 12.54 s and the first wait lasts until the 20
// s start; each pass waits for the material to differ from the one it read.
for (int i = 0; i < 2; i++)
{
    var material = renderer.material;
    level.RunUntil(() => renderer.material != material);
    Step("frames until the material swapped", $"by {Time.time:F2} s: material {renderer.material.name}, collider {checkerCollider.enabled}");
}

// the sixth collectible wins
level.Enter(level.collectibles[5]);
Input.SetAxis("Vertical", 1);
level.Frames(10);
Step("entered the sixth Collectible, Vertical 1 for 10 frames", $"\"{level.grabCollectible.score.text}\", " +
    $"\"{level.grabCollectible.youWin.text}\" shown {level.grabCollectible.youWin.gameObject.activeSelf}, player {player.position}");

// quit
level.quitGame.Quit();
