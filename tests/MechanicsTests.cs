/*
 * Exercises the puzzle pieces of level scene 2 with the tutorial marked done. These include
 * handle-turned platforms, the lift, buttons, plates, the stone, the weight, teleport, arrows,
 * shurikens, the camera trigger, followers and effects. Most tests walk the player to a node by
 * tapping and waiting, then check positions, yaws, component flags and the log returned by Run.
 * FramesUntil steps time in small increments to time repeating events, and Tolerance compares
 * positions within a small distance.
 */
using System.Linq;
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MechanicsTests : Play
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each one starts from a freshly loaded scene
    /// with tut set to 1.
    /// </summary>
    public MechanicsTests() => Load(2, ("tut", 1));

    static Vector3 At(string name) => Find(name).transform.position;

    static float Yaw(string name) => Find(name).transform.eulerAngles.y;

    // Walks from where the player is to the node, 20 units at most.
    string Walk(string node) => Run("tap " + node, "wait 4.2");

    /// <summary>
    /// Advances 0.034 s at a time and returns how many steps it took until one step's log held the
    /// text. It returns -1 after 199 steps, about 6.8 s.
    /// </summary>
    int FramesUntil(string text)
    {
        for (int frames = 1; frames < 200; frames++) if (Run("wait 0.034").Contains(text)) return frames;
        return -1;
    }

    [Fact]
    public void DraggedHandleTurnsItsPlatformThenSnapsToAQuarterTurn()
    {
        Run("drag handle 100");
        // A 100-unit drag turns the platform 72 to 80 degrees. After release and a graph scan it
        // snaps to the quarter turn at 90. A -100 drag on the second handle ends at 270.
        Assert.InRange(Yaw("platform"), 72, 80);
        Assert.Contains("graph scanned", Run("wait 0.5"));
        Run("wait 1");
        Assert.Equal(90, Yaw("platform"), 1);
        Run("drag handle2 -100", "wait 1.5");
        Assert.Equal(270, Yaw("platform2"), 1);
    }

    [Fact]
    public void HandlesAreLockedWhileThePlayerStandsByThem()
    {
        Run("tap nodehandle", "wait 4.8");
        // While the player stands by a handle its knob drops from y 1 to -2 and drags are ignored.
        // Walking away raises the knob again.
        Assert.Equal(new Vector3(100, -2, -23), At("knob"), new Tolerance());
        Run("drag handle 100", "wait 1");
        Assert.Equal(0, Yaw("platform"), 1);
        Run("tap nodecenter", "wait 4.8");
        Assert.Equal(new Vector3(100, 1, -23), At("knob"), new Tolerance());
        Walk("nodehandle2");
        Run("drag handle2 100", "wait 1");
        Assert.Equal(0, Yaw("platform2"), 1);
    }

    [Fact]
    public void LiftRidesUpAndBackAndReviveResetsIt()
    {
        // While the lift rides, path search is off. Search returns after the rescan at the top, y
        // 1. Coming back to the lift sends it down to 0, and a revive after that keeps it down.
        Run("tap nodelift", "wait 4.1");
        Assert.False(Get<AIPath>("player").canSearch);
        Assert.Contains("graph scanned", Run("wait 2.3"));
        Assert.Equal(1, At("lift").y, 2);
        Assert.True(Get<AIPath>("player").canSearch);
        Walk("nodecenter");
        Walk("nodelift");
        Run("wait 2.5");
        Assert.Equal(0, At("lift").y, 2);
        Assert.False(Get<lift>("lift").up);
        Walk("nodecenter");
        Walk("nodelift");
        Run("wait 2.5", "send camera revive", "wait 0.1");
        Assert.Equal(0, At("lift").y, 2);
        Assert.False(Get<lift>("lift").up);
        // A revive while the lift is still rising.
        Load(2, ("tut", 1));
        Run("tap nodelift", "wait 4.5");
        // Mid-rise the lift is between 0.1 and 0.9. The revive must bring it down to 0 and turn
        // search back on.
        Assert.InRange(At("lift").y, 0.1f, 0.9f);
        Run("send camera revive", "wait 2.5");
        Assert.Equal(0, At("lift").y, 2);
        Assert.False(Get<lift>("lift").up);
        Assert.True(Get<AIPath>("player").canSearch);
    }

    [Fact]
    public void ButtonsRaiseTurnAndOpenOnce()
    {
        string log = Run("tap nodebutton", "wait 3.9");
        // The press plays the button sound at the button's position and enables its animator. The
        // platform turns and then, after a rescan, sits at y 3. Revisiting the button plays no
        // sound.
        Assert.Contains("sfx button volume 0.5 at (118.48, 0, 7.65)", log);
        Assert.True(Get<Animator>("button").enabled);
        Assert.NotEqual(0, Yaw("plateformrotating"), 0);
        Assert.Contains("graph scanned", Run("wait 1.2"));
        Assert.Equal(3, At("plateformrotating").y, 2);
        Walk("nodecenter");
        Assert.DoesNotContain("sfx button", Walk("nodebutton"));
        Walk("nodecenter");
        // The rotation button turns the bridge a quarter turn within 6 s, and the door button
        // enables the door collider.
        Run("tap noderotbutton", "wait 6");
        Assert.Equal(90, Yaw("bridge"), 1);
        Walk("nodecenter");
        Walk("nodedoorbutton");
        Assert.True(Get<BoxCollider>("door").enabled);
    }

    [Fact]
    public void HandButtonStopsThePlayerUntilItsPlatformMoved()
    {
        Run("tap nodehandbutton", "wait 3.8");
        // On the hand button the player stops and plays the spell animation, and the sound
        // follows. Movement returns once the platform has reached y 2.
        Assert.False(Get<AIPath>("player").canMove);
        Assert.True(Get<Animator>("playermodel").GetBool("Spell Attack 01"));
        Assert.Contains("sfx button", Run("wait 0.6"));
        Run("wait 1.8");
        Assert.True(Get<AIPath>("player").canMove);
        Assert.Equal(2, At("plateformhand").y, 2);
    }

    [Fact]
    public void PlateMovesEachStepAfterItsDelayOnce()
    {
        // Step a reaches y 2 while step b is still moving; b reaches y 4 a second later. A second
        // visit plays no platform sound.
        Run("tap nodeplate", "wait 3.8", "wait 2");
        Assert.Equal(2, At("stepa").y, 2);
        Assert.InRange(At("stepb").y, 1, 3.9f);
        Run("wait 1");
        Assert.Equal(4, At("stepb").y, 2);
        Walk("nodecenter");
        Assert.DoesNotContain("sfx platform", Run("tap nodeplate", "wait 7"));
    }

    [Fact]
    public void StoneMovesToItsNextTargetAtEachPress()
    {
        // Each press stops the player until the stone reaches its next target, first stonet1 and
        // then stonet2.
        Run("tap nodestone", "wait 3.9");
        Assert.False(Get<AIPath>("player").canMove);
        Run("wait 2");
        Assert.Equal(At("stonet1"), At("stone"));
        Assert.True(Get<AIPath>("player").canMove);
        Run("tap nodestone2", "wait 3");
        Assert.Equal(At("stonet2"), At("stone"));
    }

    [Fact]
    public void WeightFallsIntoItsTriggerAndRaisesThePlatform()
    {
        string log = Walk("nodeweight") + Run("wait 1.5");
        // The x velocity is compared exactly, not within a tolerance.
        Assert.True(Get<Rigidbody>("weight").velocity.x == 6);
        Assert.Contains("sfx weight", log);
        Run("wait 1");
        Assert.Equal(2, At("plateformweight").y, 2);
    }

    [Fact]
    public void TeleportSwapsThePlayers()
    {
        Assert.Contains("sfx teleport", Walk("nodeteleport"));
        Assert.False(Find("player").activeSelf);
        Assert.True(Find("player2").activeSelf);
    }

    [Fact]
    public void FadingTriggerEndsTheTutorialAndShowsTheNextSection()
    {
        // Starts with the tutorial not done. FramesUntil only runs time forward until the teleport
        // sound; its step count is not used.
        Load(2, ("tut", 0));
        Run("tap tnode5", "wait 7");
        FramesUntil("sfx teleport");
        Assert.Equal(1, PlayerPrefs.GetInt("tut"));
        // About 2.9 s later the image is opaque and the chapter appears 0.2 s after that. The
        // tutorial section hides about 2 s later, while the image is fading out.
        Run("wait 2.9");
        Assert.Equal(1, Get<Image>("image").color.a);
        Assert.False(Find("chapter1").activeSelf);
        Run("wait 0.2");
        Assert.True(Find("chapter1").activeSelf);
        Assert.True(Find("tutorial").activeSelf);
        Run("wait 2");
        Assert.False(Find("tutorial").activeSelf);
        Assert.Equal(new Vector3(100, 50, -4), At("camera"));
        Assert.InRange(Get<Image>("image").color.a, 0.1f, 0.9f);
    }

    [Fact]
    public void ArrowsFlyEveryTwoSecondsUntilSlowed()
    {
        // The first call aligns to a shot. The next shot comes 61 steps of 0.034 s later, about
        // 2.07 s; after the slow button it is 90 steps, about 3.06 s.
        FramesUntil("sfx shooting arrow volume 0.5 at (130, 0, -20)");
        Assert.Equal(61, FramesUntil("sfx shooting arrow"));
        Assert.Equal(new Vector3(130, 0, -20), At("arrow(Clone)"));
        Run("wait 0.5");
        // The arrow spawns at the shooter, moves 5 units along -z in 0.5 s, and is inactive by 1.1
        // s.
        Assert.Equal(-25, At("arrow(Clone)").z, 1);
        Run("wait 0.6");
        Assert.False(Find("arrow(Clone)").activeSelf);
        Walk("nodeslowbutton");
        FramesUntil("sfx shooting arrow");
        Assert.Equal(90, FramesUntil("sfx shooting arrow"));
    }

    [Fact]
    public void ShurikensSpinMoveAndBreak()
    {
        Run("wait 1.1");
        // After a second some named parts are gone while the rock remains. The shuriken rises from
        // y 0.5 to 3 by 3.5 s and keeps spinning.
        Assert.Equal(0.5f, At("shuriken").y, 2);
        Assert.Null(Find("shuriken2"));
        Assert.Null(Find("pasted__pCylinder3"));
        Assert.Null(Find("blade"));
        Assert.NotNull(Find("rock"));
        Run("wait 2.4");
        Assert.Equal(3, At("shuriken").y, 2);
        float yaw = Yaw("shuriken");
        Run("wait 0.034");
        Assert.NotEqual(yaw, Yaw("shuriken"));
    }

    [Fact]
    public void CameraTriggerShowsTheDragonAndMovesTheCameraAndBack()
    {
        Run("tap nodecamera", "wait 3.9");
        // Reaching the trigger shows the dragon and disables the trigger. The camera moves to z 10
        // turned 30 degrees, then returns to (100, 50, -4).
        Assert.True(Find("dragon2").activeSelf);
        Assert.False(Get<BoxCollider>("camtrigger").enabled);
        Run("wait 1.5");
        Assert.Equal(new Vector3(100, 50, 10), At("camera"));
        Assert.Equal(30, Yaw("camera"), 1);
        Run("wait 3");
        Assert.Equal(new Vector3(100, 50, -4), At("camera"));
    }

    [Fact]
    public void FollowersKeepUpWithThePlayer()
    {
        Run("wait 2");
        // The follower sits at (100, 5, -5) pitched 45 degrees. After a walk, zfollower is 10
        // units behind the player on z.
        Assert.Equal(new Vector3(100, 5, -5), At("follower"), new Tolerance());
        Assert.Equal(45, Find("follower").transform.eulerAngles.x, 1);
        Walk("nodetrap");
        Assert.Equal(At("player").z - 10, At("zfollower").z, 2);
    }

    [Fact]
    public void EffectsBobSpinAndFadeOut()
    {
        Run("wait 1");
        // The diamond bobs as 2 plus the sine of game time. The first light is gone after 2 s, and
        // the second is still lit, then gone after 5 s.
        Assert.Equal(2 + Mathf.Sin(Time.time), At("diamond").y, 3);
        Assert.Equal(90, Yaw("kunai"), 0);
        Run("wait 1");
        Assert.Null(Find("light1"));
        Assert.InRange(Get<Light>("light2").intensity, 0.1f, 4);
        Run("wait 3");
        Assert.Null(Find("light2"));
        // Half the frame time: the lights fade in the same game time.
        Load(2, ("tut", 1));
        Time.timeScale = 0.5f;
        Run("wait 3");
        Assert.NotNull(Find("light1"));
        Run("wait 0.4");
        Assert.Null(Find("light1"));
        Assert.InRange(Get<Light>("light2").intensity, 3, 3.2f);
    }

    /// <summary>
    /// Treats positions less than 0.05 apart as equal. GetHashCode returns one constant because
    /// vectors that count as equal must hash alike, and any hash derived from the coordinates could
    /// split them.
    /// </summary>
    class Tolerance : System.Collections.Generic.IEqualityComparer<Vector3>
    {
        public bool Equals(Vector3 a, Vector3 b) => Vector3.Distance(a, b) < 0.05f;
        public int GetHashCode(Vector3 v) => 0;
    }
}
