/*
 * Covers the level-select scene, scene 1. It tests a wheel that turns in 36-degree steps, the two
 * gears that move with it, swipe detection, choosing a pedestal, and the menu panels. Tests seed
 * PlayerPrefs through Load and drive input through Run commands, or through Input.SetMouse with
 * Engine.Frame. They then read wheel yaw, panel visibility, prefs and the returned log. The last
 * test also runs Program.Main repeatedly from a temporary directory with a prefs file and console
 * input, to check that random choices differ between launches.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : Play
{
    static float Yaw(string name) => Find(name).transform.eulerAngles.y;

    [Fact]
    public void WheelTurnsToTheSavedLevelThenByKeysAndSwipes()
    {
        // Level n sits at 360 minus 36 × n, so saved level 2 puts the wheel at 288. Key R turns it
        // 36 degrees up to 324, and a left swipe takes it back to 288.
        Load(1, ("level", 2), ("alevel", 5), ("rate", 1));
        Run("wait 1.1");
        Assert.Equal(288, Yaw("wheel"), 1);
        // The gate particles start only about a second after the opening turn has settled.
        Assert.False(Get<ParticleSystem>("gate").isPlaying);
        Run("wait 1");
        Assert.True(Get<ParticleSystem>("gate").isPlaying);
        string log = Run("key R", "wait 1.5");
        Assert.Contains("sfx gear volume 0.5 at (-6, 0, 6)", log);
        Assert.Contains("graph scanned", log);
        Assert.Equal(324, Yaw("wheel"), 1);
        Assert.Equal(36, Yaw("gear"), 1);
        Assert.Equal(324, Yaw("lgear"), 1);
        Run("swipe left", "wait 1.5");
        Assert.Equal(288, Yaw("wheel"), 1);
        // Closing and reopening the wheel panel must not stop the next swipe from working.
        Run("close wheel", "open wheel", "swipe right", "wait 1.5");
        Assert.Equal(324, Yaw("wheel"), 1);
    }

    [Fact]
    public void OpeningTurnTakesTheNewestLevelWhenTheSavedOneIsNextToIt()
    {
        // Saved level 2 sits right next to the newest level 3, so the opening turn goes to level
        // 3: 360 − 3 × 36 = 252.
        Load(1, ("level", 2), ("alevel", 3));
        Run("wait 1.1");
        Assert.Equal(252, Yaw("wheel"), 1);
    }

    [Fact]
    public void WheelIgnoresInputWhileLockedTurningOrUnderAPanel()
    {
        Load(1);
        // Input just after loading is ignored. Of two quick R presses only one step, 36 degrees,
        // is taken. An open offer panel blocks the swipe, and key L then returns the wheel to 0.
        Run("key R", "swipe right", "wait 2");
        Assert.Equal(0, Yaw("wheel"), 1);
        Run("key R", "key R", "wait 1.5");
        Assert.Equal(36, Yaw("wheel"), 1);
        Run("open offer", "swipe left", "wait 1.5");
        Assert.Equal(36, Yaw("wheel"), 1);
        Run("key L", "wait 1.5");
        Assert.Equal(0, Yaw("wheel"), 1);
    }

    [Fact]
    public void DraggingTheWheelTurnsItAndTheGearsThenSnapsBack()
    {
        Load(1);
        Run("wait 2");
        // A 40-unit drag turns the wheel by about 10 to 13.4 degrees, gear by the same amount and
        // lgear the opposite way. After release a graph scan is logged and the wheel snaps back to
        // 0.
        Run("drag wheel 40");
        Assert.InRange(Yaw("wheel"), 10, 13.4f);
        Assert.InRange(Yaw("gear"), 324 + 10, 324 + 13.4f);
        Assert.InRange(Yaw("lgear"), 36 - 13.4f, 36 - 10);
        Assert.Contains("graph scanned", Run("wait 0.5"));
        Run("wait 1");
        Assert.Equal(0, Yaw("wheel"), 1);
        Assert.Equal(36, Yaw("lgear"), 1);
    }

    [Fact]
    public void OnlyALongMostlySidewaysDragIsASwipe()
    {
        // OnSwipe is static, so the handler is removed before the assertion. It is detached even
        // if the assertion fails, and later tests never see it.
        var swipes = new List<SwipeDirection>();
        System.Action<SwipeData> record = d => swipes.Add(d.Direction);
        SwipeDetector.OnSwipe += record;
        Load(1);
        // Each pair is a press at (640, 360) and a release offset by it. (40, 0) is too short and
        // (60, 100) is mostly vertical, so only (-60, 10) counts, as a left swipe.
        foreach (var (dx, dy) in new[] { (40, 0), (60, 100), (-60, 10) })
        {
            Input.SetMouse(new Vector3(640, 360, 0), true);
            Engine.Frame();
            Input.SetMouse(new Vector3(640 + dx, 360 + dy, 0), false);
            Engine.Frame();
        }
        SwipeDetector.OnSwipe -= record;
        Assert.Equal(new[] { SwipeDirection.Left }, swipes);
    }

    [Fact]
    public void ChoosingTheFrontPedestalStartsThatLevel()
    {
        Load(1, ("level", 2), ("alevel", 3));
        // With level 2 and alevel 3, crystal2 and particle3 are on and the next ones are off.
        Assert.True(Find("crystal2").activeSelf);
        Assert.True(Find("particle3").activeSelf);
        Assert.False(Find("crystal3").activeSelf);
        Assert.False(Find("particle4").activeSelf);
        // The first levelselect, sent before the wheel has settled, does nothing. The second
        // starts level 3, whose chapter title reads IV, one more than the stored number.
        Assert.DoesNotContain("sfx click", Run("send player levelselect", "wait 2"));
        string log = Run("send player levelselect", "wait 1.5");
        Assert.Contains("sfx click", log);
        Assert.Contains("no interstitial loaded", log);
        Assert.Contains("sfx level select", log);
        Assert.Equal(3, PlayerPrefs.GetInt("level"));
        Assert.Equal("CHAPTER  IV", Get<Text>("chapter").text);
        Assert.Contains("scene 2 loaded", Run("wait 1"));
    }

    [Fact]
    public void MenuShowsTheSwipeTutorialOnceAndEscapeHandlesPanels()
    {
        Load(1);
        // The swipe tutorial appears after about 4 s, and the first tap on the wheel hides it and
        // stores that it was seen.
        Run("wait 4.1");
        Assert.True(Find("swipetutorial").activeSelf);
        Run("tap wheel");
        Assert.False(Find("swipetutorial").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("level tutorial"));
        Run("key Escape");
        Assert.True(Find("exit").activeSelf);
        // Escape opens the exit panel. With the rate panel on top, Escape closes only that panel.
        Run("open rate", "key Escape");
        Assert.False(Find("rate").activeSelf);
        Assert.True(Find("exit").activeSelf);
        Run("send menu exitGame");
        Assert.True(Engine.ended);
    }

    [Fact]
    public void RatePromptStopsAfterItsCounters()
    {
        Load(1, ("alevel", 3));
        Assert.True(Find("rate").activeSelf);
        // notRated sets rate to 1 only on the fourth call. After rate is reset by hand, rated sets
        // it on the third call.
        Run("send menu notRated", "send menu notRated", "send menu notRated");
        Assert.Equal(0, PlayerPrefs.GetInt("rate"));
        Run("send menu notRated");
        Assert.Equal(1, PlayerPrefs.GetInt("rate"));
        PlayerPrefs.SetInt("rate", 0);
        Run("send menu rated", "send menu rated");
        Assert.Equal(0, PlayerPrefs.GetInt("rate"));
        Run("send menu rated");
        Assert.Equal(1, PlayerPrefs.GetInt("rate"));
        Load(1);
        Assert.False(Find("rate").activeSelf);
    }

    [Fact]
    public void AfterALevelTheEndingShowsOnceAndOtherwiseSometimesTheOffer()
    {
        Load(1, ("alevel", 10), ("rate", 1), ("lastlevel", 1));
        Assert.True(Find("endcamera").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("lastlevel"));
        Load(1, ("lastlevel", 1));
        Assert.False(Find("endcamera").activeSelf);
        int offers = 0;
        // The fixed seed makes the 40 loads repeatable. The offer shows in 4 to 16 of them, and
        // the load without lastlevel shows none.
        Random.InitState(7);
        for (int i = 0; i < 40; i++)
        {
            Load(1, ("lastlevel", 1));
            if (Find("offer").activeSelf) offers++;
        }
        Assert.InRange(offers, 4, 16);
        Load(1);
        Assert.False(Find("offer").activeSelf);
        // Each launch of the program draws afresh.
        string cwd = Directory.GetCurrentDirectory(), dir = Directory.CreateTempSubdirectory().FullName;
        // Working in a temporary directory keeps the prefs file written here apart from the
        // original directory. That directory is restored before the temporary one is deleted.
        Directory.SetCurrentDirectory(dir);
        var shown = new HashSet<bool>();
        for (int i = 0; i < 40; i++)
        {
            // The file is rewritten for each launch because a run resets lastlevel. The console
            // input loads the level and waits half a second.
            File.WriteAllLines("playerprefs.txt", new[] { "int\tstory\t1", "int\trate\t1", "int\tlastlevel\t1" });
            System.Console.SetIn(new StringReader("send loader LoadLevel\nwait 0.5"));
            Program.Main();
            shown.Add(Find("offer").activeSelf);
        }
        Directory.SetCurrentDirectory(cwd);
        Directory.Delete(dir, true);
        // Both true and false must occur, so the draw is not repeated identically across launches.
        Assert.Equal(2, shown.Count);
    }
}
