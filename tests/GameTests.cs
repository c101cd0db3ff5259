/*
 * Checks each game behaviour on a freshly built Level: a test drives input and trigger or
 * collision messages through the Level helpers, runs frames, and asserts on positions, scales,
 * texts, active flags and counters such as AudioSource.plays. Expected numbers follow from the
 * fixed 0.02 s frame and the values the Level constructor gives each script.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time; each builds the level afresh.
public class GameTests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so this initializer rebuilds the scene and runs
    /// its first frame before each Fact.
    /// </summary>
    private readonly Level level = new Level();
    private Transform player => level.player.transform;

    [Fact]
    public void StartGameLetsThePlayerMove()
    {
        // Before StartGame the axis moves nothing; afterwards five frames give z 0.5, that is
        // speed 5 × 0.02 s × 5.
        level.Hold("Vertical", 1, 5);
        Assert.Equal(0, player.position.z);

        level.colorShifting.StartGame();
        level.Hold("Vertical", 1, 5);

        Assert.False(level.instructions.gameObject.activeSelf);
        Assert.True(level.collectiblesCanvas.gameObject.activeSelf);
        Assert.Equal(0.5f, player.position.z, 0.001f);
    }

    [Fact]
    public void HorizontalShiftsTheSplitThenMovesThePlayer()
    {
        level.colorShifting.StartGame();
        // Three frames shift the split to 1.6 and 0.4, still adding up to 2, while x stays 0.
        level.Hold("Horizontal", 1, 3);
        Assert.Equal(0, player.position.x);
        Assert.Equal(1.6f, level.right.transform.localScale.x, 0.001f);
        Assert.Equal(0.4f, level.left.transform.localScale.x, 0.001f);

        level.Hold("Horizontal", 1, 3);
        Assert.False(level.left.activeSelf);
        Assert.Equal(2, level.right.transform.localScale.x);

        level.Hold("Horizontal", 1, 2);
        Assert.True(player.position.x > 0);
    }

    [Fact]
    public void SplitHidesAHalfAtEachEndAndShowsItAgain()
    {
        level.colorShifting.StartGame();
        level.Hold("Horizontal", -1, 8);
        Assert.False(level.right.activeSelf);
        Assert.True(level.left.activeSelf);
        Assert.True(player.position.x < 0);

        // Fourteen frames carry the split right across to its other end, so right shows and left
        // hides; two frames back are enough to show left again.
        level.Hold("Horizontal", 1, 14);
        Assert.True(level.right.activeSelf);
        Assert.False(level.left.activeSelf);

        level.Hold("Horizontal", -1, 2);
        Assert.True(level.left.activeSelf);
    }

    [Fact]
    public void SpaceFlipsThePlayerAfterLeavingTheFlipTriggerOnItsFarSide()
    {
        level.colorShifting.StartGame();
        level.Hold("Horizontal", 1, 8);
        // Twenty frames at speed 5 carry z to about 2, past the trigger's 1.5, so this exit counts
        // as the far side.
        level.Hold("Vertical", 1, 20);
        var before = player.position;
        level.Exit(level.flipTrigger);
        Input.PressKey(KeyCode.Space);
        level.Frames(1);

        Assert.Equal(-before.x, player.position.x);
        Assert.Equal(-0.8f, level.colorShifting.stillMovement, 0.001f);
        Assert.False(level.right.activeSelf);
    }

    [Fact]
    public void SpaceDoesNothingAfterLeavingTheFlipTriggerOnItsNearSide()
    {
        level.colorShifting.StartGame();
        // The last exit, at z 1, is on the near side, and it decides: x stays 1 after Space.
        player.position = new Vector3(1, 0, 2);
        level.Exit(level.flipTrigger);
        player.position = new Vector3(1, 0, 1);
        level.Exit(level.flipTrigger);
        Input.PressKey(KeyCode.Space);
        level.Frames(1);

        Assert.Equal(1, player.position.x);
    }

    [Fact]
    public void SixCollectiblesWin()
    {
        level.colorShifting.StartGame();
        foreach (var collectible in level.collectibles)
        {
            level.Enter(collectible);
        }
        // The frame removes the destroyed collectibles from the scene, which the Find check needs.
        level.Frames(1);

        Assert.Equal("Collectibles: 6", level.grabCollectible.score.text);
        Assert.Equal(6, level.grabCollectible.soundFX.plays);
        Assert.Null(GameObject.Find(level.collectibles[0].name));
        Assert.True(level.grabCollectible.youWin.gameObject.activeSelf);
        Assert.False(level.colorShifting.canMove);
    }

    [Fact]
    public void ATriggerWithAnotherTagCollectsNothing()
    {
        level.Enter(level.flipTrigger);
        level.Frames(1);

        Assert.Equal("Collectibles: 0", level.grabCollectible.score.text);
        Assert.Equal(0, level.grabCollectible.soundFX.plays);
        Assert.NotNull(GameObject.Find(level.flipTrigger.name));
    }

    [Fact]
    public void RespawnTriggersMoveThePlayerToTheirPoints()
    {
        level.Enter(level.puzzle2Respawn);
        // Asserted without any frame, so the move happens inside the message handler itself.
        Assert.Equal(new Vector3(20, 1, 0), player.position);
        Assert.Equal(20, level.colorShifting.stillMovement);

        player.position = new Vector3(0, 0, 2);
        // Leaving the flip trigger from z 2, its far side, is what the flip test does before
        // Space; MainRespawn has to turn canFlip off again.
        level.Exit(level.flipTrigger);
        level.Enter(level.mainRespawn);
        Assert.Equal(new Vector3(-2, 1, 0), player.position);
        Assert.Equal(-2, level.colorShifting.stillMovement);
        Assert.False(level.colorShifting.canFlip);
        Assert.Equal("MainVirtualState", level.cameraRig.stateName);
    }

    [Fact]
    public void LeavingAResetStillTriggerResetsTheSplit()
    {
        player.position = new Vector3(1, 0, 0);
        level.Exit(level.resetStillLeft);
        // From x 1, leaving the left trigger gives 0.5 and the right one 1.5, half a unit to each
        // side.
        Assert.Equal(0.5f, level.colorShifting.stillMovement);

        level.Exit(level.resetStillRight);
        Assert.Equal(1.5f, level.colorShifting.stillMovement);
    }

    [Fact]
    public void LeavingTheCameraSwitcherPlaysTheStateOfItsSide()
    {
        player.position = new Vector3(11, 0, 0);
        level.Exit(level.cameraSwitcher);
        Assert.Equal("RightPuzzleState", level.cameraRig.stateName);

        player.position = new Vector3(9, 0, 0);
        level.Exit(level.cameraSwitcher);
        Assert.Equal("MainVirtualState", level.cameraRig.stateName);
    }

    [Fact]
    public void MouseTurnsTheCamera()
    {
        Input.SetAxis("Mouse X", 10);
        Input.SetAxis("Mouse Y", 5);
        level.Frames(1);

        // Each axis times 3: Mouse Y 5 gives 15 about x, Mouse X 10 gives 30 about y.
        Assert.Equal(new Vector3(15, 30, 0), level.cameraController.transform.eulerAngles);
    }

    [Fact]
    public void BringPlayerDownCarriesThePlayerDownToItsStopHeight()
    {
        // Landing puts the player at y 3 over the platform at y 2; after 30 frames both have
        // dropped by 1.
        level.Land(level.down);
        level.Frames(30);
        Assert.Equal(1, level.down.transform.position.y);
        Assert.Equal(2, player.position.y, 0.001f);

        level.Leave(level.down);
        Assert.Null(player.parent);
    }

    [Fact]
    public void BringPlayerUpCarriesThePlayerBackThenUp()
    {
        level.Land(level.up);
        level.Frames(60);

        // z must end within 0.05 short of horizontalStop 39 and y within 0.05 above verticalStop
        // 1, with the player at the same z, one unit up.
        Assert.InRange(level.up.transform.position.z, 38.95f, 39);
        Assert.InRange(level.up.transform.position.y, 1, 1.05f);
        Assert.Equal(level.up.transform.position.z, player.position.z, 0.001f);
        Assert.Equal(level.up.transform.position.y + 1, player.position.y, 0.001f);
    }

    [Fact]
    public void BringPlayerUpRightCarriesThePlayerAlongXThenUp()
    {
        level.Land(level.upRight);
        level.Frames(60);

        Assert.InRange(level.upRight.transform.position.x, 8.95f, 9);
        Assert.InRange(level.upRight.transform.position.y, 1, 1.05f);
        Assert.Equal(level.upRight.transform.position.x, player.position.x, 0.001f);
        Assert.Equal(level.upRight.transform.position.y + 1, player.position.y, 0.001f);
    }

    [Fact]
    public void RisingPlatformTurnsAtItsBounds()
    {
        var heights = level.Trace(140, () => level.rising.transform.position.y);

        Assert.Equal(30.5f, heights.Max());
        Assert.Equal(-2.5f, heights.Min());
    }

    [Fact]
    public void SlidingWallsTurnAtTheirBounds()
    {
        var slides = level.Trace(200, () => level.sliding.transform.position.x);

        Assert.InRange(slides.Max(), 6.5f, 6.575f);
        Assert.InRange(slides.Min(), -0.075f, 0);
    }

    [Fact]
    public void CheckerBoardSwapsToWhiteThenBlack()
    {
        var renderer = level.checkerBoard.GetComponent<MeshRenderer>();
        var collider = level.checkerBoard.GetComponent<Collider>();

        // Time.time is read after Engine.Frame has advanced the frame count, so a swap made in the
        // frame that saw 20.00 s reads as 20.02 s, and the next, 0.5 s later, as 20.52 s.
        level.RunUntil(() => renderer.material == level.white);
        Assert.Equal(20.02f, Time.time, 0.001f);
        Assert.False(collider.enabled);

        level.RunUntil(() => renderer.material == level.black);
        Assert.Equal(20.52f, Time.time, 0.001f);
        Assert.True(collider.enabled);
    }

    [Fact]
    public void QuitButtonQuits()
    {
        bool quit = false;
        System.Action onQuit = () => quit = true;
        // quitting is static, so the handler is removed again before the next test builds its
        // Level.
        Application.quitting += onQuit;
        level.quitGame.Quit();
        Application.quitting -= onQuit;

        Assert.True(quit);
    }
}
