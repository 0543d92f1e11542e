/*
 * Drives the cake scripts through SceneHost and checks the engine log, object positions and Config
 * that result. Each test builds its scene anew, which destroys the last test's objects, so the
 * only log lines it sees are those that follow its own build.
 */
using System.Linq;
using JigsawPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The cake scripts in the example's scenes (keys 120 apart around the screen's centre).
public class CakeTests
{
    /// <summary>
    /// Find sees only active objects, and position is the world position.
    /// </summary>
    static Vector3 At(string name)
    {
        return GameObject.Find(name).transform.position;
    }

    [Fact]
    public void TapOrClickPlaysTheKeyAndTheKeyBeforeGoesIdleButBesideTheKeysNothing()
    {
        SceneHost.Build("Xylophone");
        // On the default 1920x1080 screen, point 540,540 lies 420 left of the centre, where key0
        // sits, and 660,540 lies on key1 at -300. Point 600,900 is 360 above the centre, beyond
        // the keys' 150 half-height, and also in the gap between key0 and key1.
        SceneHost.Do("tap 540 540");
        SceneHost.Do("mouse 660 540");
        SceneHost.Do("tap 600 900");
        Assert.Equal(new[] { "按键0...", "animation key0 Clicked", "sound key0",
            "animation key0 Idle", "按键1...", "animation key1 Clicked", "sound key1" }, SceneHost.Log);
    }

    [Fact]
    public void HeldTouchSlidOntoAnotherKeyPlaysThatKey()
    {
        SceneHost.Build("Xylophone");
        // The touch moves from key0 to key1 on consecutive frames without being lifted.
        SceneHost.Do("slide 540 540 660 540");
        Assert.Equal(new[] { "按键0...", "animation key0 Clicked", "sound key0",
            "animation key0 Idle", "animation key1 Clicked", "sound key1" }, SceneHost.Log);
    }

    [Theory]
    [InlineData("Xylophone", 1280, 800, -475, -360, -50)]
    [InlineData("Xylophone", 1920, 1080, -420, -300, 0)]
    [InlineData("Drum", 1280, 800, -360, -120, 0)]
    public void OnlyTheXylophoneOnA16By10ScreenIsShiftedLeft(string scene, int width, int height, float key0, float key1, float image)
    {
        // 1280x800 is 16:10. The Xylophone's expected positions differ from its 1920x1080 ones
        // (-420, -300, 0), while the Drum's keep their unshifted places at -360 and -120.
        SceneHost.Build(scene, width: width, height: height);
        // One frame, so Start runs.
        SceneHost.Frame();
        Assert.Equal(new[] { key0, key1, image }, new[] { At("key0").x, At("key1").x, At("Image").x });
    }

    [Theory]
    [InlineData("Xylophone", false, "Umeng PageEnd GameXylophone", "sound Music")]
    [InlineData("Drum", true, "Umeng PageEnd GameDrum")]
    public void EscapeLeavesTheInstrumentAndPlaysTheMusicUnlessMuted(string scene, bool muted, params string[] afterLoad)
    {
        SceneHost.Build(scene);
        if (muted)
        {
            SceneHost.Do("mute");
        }
        SceneHost.Do("escape");
        // The button sound and the scene load come first; the page end and, unless muted, the
        // music's sound follow.
        Assert.Equal(new[] { "sound ButtonSFX", "scene Menu" }.Concat(afterLoad), SceneHost.Log);
    }

    [Fact]
    public void SongFromNotesDropsTheZerosAndRepeats()
    {
        Song song = new Song();
        // Notes 1, 0, 3 with a step of 0.5 played twice. The 0 is missing from Notes, yet 1 and 3
        // are two steps apart, and the second pass starts at 1.5, one step after the last note.
        song.BuildSong(new[] { 1, 0, 3 }, 0.5f, 2);
        Assert.Equal(new[] { 1, 3, 1, 3 }, song.Notes);
        Assert.Equal(new[] { 0, 1, 1.5f, 2.5f }, song.Time4Note);
    }

    [Fact]
    public void SongFromNotationTakesEachLengthPairsAndRestsWithoutPhantomNotes()
    {
        Song song = new Song();
        song.BuildSong("1:2 2:4 3:-2 4:-4 5:15 6:75 7:25 0 8_9 0:2 1", 1, 2);
        float[] times = { 0, 2, 6, 6.5f, 6.75f, 8.25f, 9, 10.25f, 10.75f, 13.25f };
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 1, 1, 2, 3, 4, 5, 6, 7, 8, 9, 1 }, song.Notes);
        // Each pass spans 14.25, so the second pass's times are the first's shifted by 14.25.
        Assert.Equal(times.Concat(times.Select(t => t + 14.25f)), song.Time4Note);
    }

    [Fact]
    public void PickingAThemeLoadsLevelSelectHalfASecondLater()
    {
        SceneHost.Build("ThemeSelect");
        SceneHost.Do("click GoLevelSelect 2");
        // 20 frames: the theme is already stored and the button has sounded, but the load waits
        // for half a second.
        SceneHost.Do("wait 0.4");
        Assert.Equal(2, Config.sharedConfig.CurrentTheme);
        Assert.Equal(new[] { "sound ButtonSFX" }, SceneHost.Log);
        SceneHost.Do("wait 0.2");
        Assert.Equal(new[] { "sound ButtonSFX", "scene LevelSelect" }, SceneHost.Log);
    }

    [Theory]
    [InlineData(GameMode.ColorBlock, "Umeng PageEnd GameColorBlock")]
    [InlineData(GameMode.Classic, "Umeng PageEnd GameClassic")]
    [InlineData(GameMode.CakeMode)]
    public void LeavingThemeSelectionEndsThePageOfItsMode(GameMode mode, params string[] pageEnd)
    {
        // CakeMode passes no pageEnd, so no page end is expected.
        SceneHost.Build("ThemeSelect", mode);
        SceneHost.Do("click GoBack");
        SceneHost.Do("wait 0.4");
        Assert.Equal(new[] { "sound ButtonSFX" }, SceneHost.Log);
        SceneHost.Do("wait 0.2");
        Assert.Equal(new[] { "sound ButtonSFX", "scene Menu" }.Concat(pageEnd), SceneHost.Log);
    }

    [Theory]
    [InlineData(GameMode.ColorBlock, 1920, "ColorBlock 2-3", 1)]
    [InlineData(GameMode.Classic, 2160, "Classic 2-3", 0.9f)]
    public void VictoryShowsTheFinishedPictureAndNarrowsBgOnAWideScreen(GameMode mode, int width, string picture, float bgScale)
    {
        // Theme 2, level 3 picks the sprite named "ColorBlock 2-3" or "Classic 2-3". A 2160x1080
        // screen is 2:1, wider than 16:9, and bg is expected at 0.9.
        SceneHost.Build("Victory", mode, 2, 3, width, 1080);
        SceneHost.Frame();
        Assert.Equal(picture, ((Vectory)SceneHost.Script).image.sprite.name);
        Assert.Equal(bgScale, GameObject.Find("bg").transform.localScale.x);
    }

    [Theory]
    [InlineData(1, "cakeBg1")]
    [InlineData(2, "cakeBg2")]
    public void CakeVictoryShowsTheLevelsBackgroundAndHidesBgAndShine(int level, string background)
    {
        SceneHost.Build("Victory", GameMode.CakeMode, 1, level);
        SceneHost.Frame();
        Image image = GameObject.Find("background").GetComponent<Image>();
        Assert.True(image.enabled);
        Assert.Equal(background, image.sprite.name);
        // Find skips inactive objects, so null means bg and shine were hidden.
        Assert.Null(GameObject.Find("bg"));
        Assert.Null(GameObject.Find("shine"));
    }

    [Fact]
    public void CelebrationSendsSevenWavesOfOneKindUpFromTheBottom()
    {
        SceneHost.Build("Victory");
        Transform canvas = GameObject.Find("Canvas").transform;
        // 30 frames, by which time the first wave should be out.
        SceneHost.Wait(0.6f);
        Transform[] first = Object.FindObjectsOfType<Transform>().Where(t => t.parent == canvas).ToArray();
        float[] startY = first.Select(t => t.position.y).ToArray();
        SceneHost.Wait(6.2f);
        Transform[] all = Object.FindObjectsOfType<Transform>().Where(t => t.parent == canvas).ToArray();
        Assert.Equal(3, first.Length);
        Assert.All(startY, y => Assert.InRange(y, -600, -550));
        Assert.All(first.Select((t, i) => t.position.y - startY[i]), rise => Assert.True(rise > 100));
        // 21 objects in all is seven waves of three.
        Assert.Equal(21, all.Length);
        Assert.Single(all.Select(t => t.gameObject.name).Select(n => n.StartsWith("ballon") ? "ballon" : n[^6..]).Distinct());
    }

    [Fact]
    public void NextLevelButtonSlidesToTheCentreAfterTenSeconds()
    {
        SceneHost.Build("Victory");
        // After 495 frames the button has not moved from -700; after 2.5 s more its move has run.
        SceneHost.Wait(9.9f);
        Assert.Equal(-700, At("nextLevel").y);
        SceneHost.Wait(2.5f);
        Assert.InRange(At("nextLevel").y, -1, 0);
    }

    [Theory]
    [InlineData(GameMode.ColorBlock, 2, 2, 3, "GamePage")]
    [InlineData(GameMode.ColorBlock, 1, 3, 1, "GamePage")]
    [InlineData(GameMode.Classic, 2, 4, 1, "GamePage")]
    [InlineData(GameMode.CakeMode, 1, 2, 1, "CakePage")]
    public void NextLevelFollowsOnOrWrapsAfterTheThemesLast(GameMode mode, int theme, int level, int next, string scene)
    {
        // The themes are built with 3 and 4 levels, so ColorBlock theme 2, level 2 goes on to 3,
        // while theme 1, level 3 and Classic theme 2, level 4 wrap to 1. Cake has 2 levels, so
        // level 2 wraps to 1 as well.
        SceneHost.Build("Victory", mode, theme, level);
        SceneHost.Do("click GoNextLevel");
        Assert.Equal(next, Config.sharedConfig.CurrentLevel);
        // The level event joins the mode's number, the theme and the next level, e.g. Classic,
        // theme 2, level 1 gives "picture121".
        Assert.Equal(new[] { "sound ButtonSFX", "Umeng StartLevel picture" + (int)mode + theme + next, "scene " + scene }, SceneHost.Log);
    }
}
