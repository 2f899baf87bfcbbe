/*
 * Drives scene 2 through the Play harness. Load seeds PlayerPrefs from its key/value pairs and
 * loads the scene, and Run feeds text commands such as tap, wait, key and send and returns what
 * they logged. Find and Get look up scene objects by name. Each test checks object state, camera
 * positions, PlayerPrefs and that log. Together they cover the opening sequence, tap-to-walk, the
 * checkpoint and revive flow, level completion and the tutorial hints.
 */
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play
{
    static Vector3 At(string name) => Find(name).transform.position;

    [Fact]
    public void LevelStartShowsTheTutorialFadesInAndGlidesTheCamera()
    {
        // With no prefs the tutorial section is shown. The image alpha is about half at 0.5 s and
        // zero by 1.1 s, and the camera moves 20 units along x by about 3.1 s.
        Load(2);
        Assert.True(Find("tutorial").activeSelf);
        Assert.False(Find("chapter1").activeSelf);
        Assert.Equal(new Vector3(0, 50, 0), At("camera"));
        Run("wait 0.5");
        Assert.InRange(Get<Image>("image").color.a, 0.4f, 0.6f);
        Run("wait 0.6");
        Assert.Equal(0, Get<Image>("image").color.a);
        Run("wait 2");
        Assert.Equal(new Vector3(20, 50, 0), At("camera"));
        // Once the tutorial is done and a level is chosen, the chapter section replaces it. The
        // camera starts at x 100 and then moves 4 units along -z.
        Load(2, ("tut", 1), ("level", 1));
        Assert.True(Find("chapter1").activeSelf);
        Assert.False(Find("tutorial").activeSelf);
        Assert.Equal(new Vector3(100, 50, 0), At("camera"));
        Run("wait 3.1");
        Assert.Equal(new Vector3(100, 50, -4), At("camera"));
    }

    [Fact]
    public void TapOnANodeWalksThePlayerThereAndOtherTapsDoNothing()
    {
        Load(2);
        // Tapping an object that is not a node must log nothing and leave the player at the
        // origin, even after a second of waiting.
        Assert.Equal("", Run("tap tplatform", "wait 1"));
        Assert.Equal(Vector3.zero, At("tplayer"));
        // A node tap plays the click at full volume and puts the marker on the node at once,
        // before the walk has finished.
        Assert.Contains("sfx click volume 1", Run("tap tnode1"));
        Assert.Equal(At("tnode1"), At("tmarker"));
        Run("wait 2");
        Assert.Equal(At("tnode1"), At("tplayer"));
        Run("key P");
        Assert.Equal("", UnityEngine.PlayerPrefs.Dump());
    }

    [Fact]
    public void CheckpointRevivesOnceThenTheNextDeathFails()
    {
        Load(2, ("tut", 1));
        Run("wait 3", "tap nodelift", "wait 7", "tap nodesave", "wait 3.5");
        float yaw = Find("player").transform.eulerAngles.y;
        // The remainder must lie strictly between 1 and 179 degrees. That way the player faces
        // off-axis, and the yaw check after the revive cannot pass on a default of 0 or 180.
        Assert.InRange(yaw % 180, 1, 179);
        Assert.Equal(yaw, PlayerPrefs.GetFloat("pry"), 2);
        Assert.Equal("yes", PlayerPrefs.GetString("saved"));
        Assert.Equal(-4, PlayerPrefs.GetFloat("cz"));
        // Only x and z are saved, so the revive position is compared with y set to 0.
        Vector3 saved = new Vector3(PlayerPrefs.GetFloat("px"), 0, PlayerPrefs.GetFloat("pz"));
        Assert.Equal(0.7f, Get<Image>("toast").color.a, 2);
        // The first death clears the saved flag and disables path following, so a later tap gives
        // no click.
        string log = Run("tap nodetrap", "wait 2");
        Assert.Contains("sfx gameover", log);
        Assert.Equal("no", PlayerPrefs.GetString("saved"));
        Assert.False(Get<AIPath>("player").enabled);
        Assert.DoesNotContain("sfx click", Run("tap nodecenter", "wait 1"));
        Assert.True(Find("continue").activeSelf);
        Assert.Equal(0, Get<Image>("toast").color.a);
        // With no rewarded video loaded the video panel still opens. Sending revive then rescans
        // the graph and restores the saved position, yaw and camera.
        Assert.Contains("no rewarded video loaded", Run("send camera Watchvideo"));
        Assert.True(Find("video").activeSelf);
        Assert.Contains("graph scanned", Run("send camera revive", "wait 0.6"));
        Assert.Equal(saved, At("player"));
        Assert.Equal(yaw, Find("player").transform.eulerAngles.y, 2);
        Assert.Equal(new Vector3(100, 50, -4), At("camera"));
        Assert.False(Find("continue").activeSelf);
        // A second death has no checkpoint left: the fail panel shows instead of the video offer,
        // and an interstitial is requested.
        log = Run("tap nodetrap", "wait 3");
        Assert.Contains("sfx gameover", log);
        Assert.Contains("no interstitial loaded", log);
        Assert.True(Find("fail").activeSelf);
        Assert.False(Find("video").activeSelf);
        Assert.Contains("scene 2 loaded", Run("send loader retry", "wait 0.3"));
    }

    [Fact]
    public void CompletingTheNewestLevelUnlocksTheNextAndReturnsToTheWheel()
    {
        Load(2, ("tut", 1));
        Assert.Contains("sfx win", Run("tap nodegoal", "wait 3.8"));
        // Finishing the level with no alevel saved raises it to 1 and stops the player.
        Assert.Equal(1, PlayerPrefs.GetInt("alevel"));
        Assert.False(Get<AIPath>("player").canMove);
        Run("wait 1.1");
        Assert.True(Find("goalgate").activeSelf);
        // About 4.9 s after the tap the goal gate is active and the camera's orthographic size is
        // near 18.
        Assert.InRange(Get<Camera>("camera").orthographicSize, 17.6f, 18.1f);
        string log = Run("wait 1.5");
        Assert.Contains("no interstitial loaded", log);
        Assert.Contains("scene 1 loaded", log);
        // The spacing inside this expected line must match the logged text exactly.
        Assert.Contains("last level    1alevel   1", log);
    }

    [Fact]
    public void AnOlderLevelCompletedLeavesTheUnlockedLevelAndQuitClearsLastLevel()
    {
        // With alevel 3 already unlocked, finishing this level keeps alevel at 3 but still records
        // lastlevel 1. Quitting then resets lastlevel to 0.
        Load(2, ("tut", 1), ("alevel", 3));
        Run("tap nodegoal", "wait 4");
        Assert.Equal(3, PlayerPrefs.GetInt("alevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("lastlevel"));
        Run("quit");
        Assert.Equal(0, PlayerPrefs.GetInt("lastlevel"));
    }

    [Fact]
    public void TutorialHintsFollowThePlayer()
    {
        Load(2);
        // The hints advance with the walk. Each message and hand appears once the player is ready
        // for the next node, and they hide after the tap on that node.
        Run("wait 4.1");
        Assert.True(Find("msg1").activeSelf && Find("hand1").activeInHierarchy);
        Run("tap tnode1", "wait 2");
        Assert.False(Find("msg1").activeSelf || Find("hand1").activeInHierarchy);
        Assert.True(Find("hand2").activeInHierarchy);
        Assert.True(Find("msg2").activeSelf);
        Run("tap tnode2", "wait 2");
        Assert.False(Find("msg2").activeSelf || Find("hand2").activeSelf);
        Run("wait 3");
        Assert.True(Find("msg3").activeSelf);
        Run("tap tnode3", "wait 3.6");
        Assert.False(Find("msg3").activeSelf || Find("hint3").activeSelf);
        Run("tap thandle", "tap tnode4", "wait 3");
        Assert.True(Find("demo").activeSelf);
        // The demo knob is checked at its resting position before the drag, and the drag dismisses
        // the demo.
        Assert.Equal(new Vector3(32, 1, 6), At("tknob"));
        Run("drag thandle 10");
        Assert.False(Find("demo").activeSelf);
    }
}
