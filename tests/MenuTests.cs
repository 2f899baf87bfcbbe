/*
 * Tests drive the menu, loader, sound settings and story scene through the game's text commands,
 * then check the printed log and component state. Each test starts from the fresh run set up by
 * Play's constructor. Run returns only what its own commands printed, so every Contains or Equal
 * check covers just that slice. Shared console and prefs are why the assembly disables parallel
 * tests.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void FirstRunShowsTheStoryThenTheLevelSelect()
    {
        Run("send loader LoadLevel", "wait 0.1");
        Assert.True(Find("loading").activeSelf);
        Run("wait 0.06");
        // After 0.16 s of waiting in all, the progress bar should sit between 60% and 70%.
        Assert.InRange(Get<Image>("bar").fillAmount, 0.6f, 0.7f);
        // A first run goes to the story scene 3 and records the story as seen.
        Assert.Contains("scene 3 loaded", Run("wait 0.1"));
        Assert.True(Get<Animator>("loader").enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("story"));
        // With the story pref now 1, the same command leads to the chapter card and scene 1.
        Run("send loader LoadLevel");
        Assert.Equal("CHAPTER  I", Get<Text>("chapter").text);
        Assert.Contains("scene 1 loaded", Run("wait 0.5"));
    }

    [Fact]
    public void StoryPlaysOnlyOnceUnlessReplayed()
    {
        Run("send loader LoadLevel", "wait 0.5");
        Run("send loader LoadLevel", "wait 0.5");
        Run("send loader storyLevel", "wait 0.1");
        Assert.True(Get<Animator>("loader").enabled);
        Game.Start(null);
        // The pref is set after the restart, as a later run would find it.
        PlayerPrefs.SetInt("story", 1);
        Assert.Contains("scene 1 loaded", Run("send loader LoadLevel", "wait 0.5"));
        Load(3);
        Assert.False(Get<Animator>("loader").enabled);
    }

    [Fact]
    public void SoundSettingsAreSavedAndRestoredOnTheNextRun()
    {
        // The temp file holds the saved settings, so the second Game.Start can show them restored.
        string file = Path.GetTempFileName();
        Game.Start(file);
        Assert.Contains("sfx click", Run("send audio mutemusic"));
        Assert.Equal("music-off", Get<Image>("musicbutton").sprite.name);
        Run("set sfxslider 0.5");
        // With the slider at 0.5, the click plays at volume 0.15.
        Assert.Contains("sfx click volume 0.15", Run("send loader clickSound"));
        // Muting sfx also silences its own click.
        Assert.Equal("", Run("send audio mutesfx"));
        Game.Start(file);
        Assert.Equal("music-off", Get<Image>("musicbutton").sprite.name);
        Assert.Equal("sfx-off", Get<Image>("sfxbutton").sprite.name);
        Assert.Equal(0.5f, Get<Slider>("sfxslider").value);
        Assert.True(SoundManager.IsMusicMuted());
        Run("open settings");
        Assert.Equal("sfx-off", Get<Image>("sfxsetting").sprite.name);
        Assert.Contains("sfx click volume 0.5", Run("send audio mutesfx"));
        File.Delete(file);
    }

    [Fact]
    public void MutedSfxStaysSilentForEveryCaller()
    {
        Run("send audio mutesfx");
        Assert.Equal("", Run("send loader clickSound", "send audio gearSound"));
        Load(3);
        // Scene 3's dragon sounds obey the same mute.
        Assert.Equal("", Run("send dragon dragonRoar", "send dragon swooshsound1", "wait 1"));
    }

    [Fact]
    public void StoryDragonFliesFallsAndTheEnemyAttacks()
    {
        Load(3);
        Assert.True(Get<Animator>("prince").GetBool("Run"));
        Assert.Contains("sfx small wing volume 1", Run("wait 0.6"));
        Run("send dragon stop", "wait 0.6");
        // After stop, no wing sound follows.
        Assert.DoesNotContain("small wing", Run("wait 1.2"));
        string log = Run("send dragon death", "wait 2");
        Assert.True(Get<Animator>("dragon").GetBool("Death"));
        // The fall sound must play exactly once.
        Assert.Single(Regex.Matches(log, "sfx dragon fall volume 1"));
        Assert.Equal(1, Find("dragon").transform.position.y, 2);
        Run("send enemy attack");
        Assert.Equal("fly breath fire", Get<Animation>("enemy").playing);
        Run("wait 1.5");
        Assert.Equal("fly", Get<Animation>("enemy").playing);
        Run("send enemy fly");
        Assert.True(Get<Animator>("enemyrig").enabled);
        // The wings sound is placed in the world, here at x 5.
        Assert.Contains("sfx dragon wings volume 1 at (5,", Run("send dragon dragonWings"));
    }
}
