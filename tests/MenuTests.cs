/*
 * Drives the menu scripts through the stubbed engine. Each test adds a script to an empty scene,
 * runs frames, and clicks rects read from the GUI record. It then checks what was drawn, which
 * scene was loaded and the GameManager statics left behind. Buttons and tiles are picked by their
 * position in drawing order, so a change in what a menu draws first shifts every index used here.
 * Play.Click holds button 0 for one frame, so each assertion after a click sees that single
 * frame's reaction.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Fresh
{
    /// <summary>
    /// Indices into this array follow the order in which the script drew its buttons.
    /// </summary>
    static GUI.Drawn[] Buttons() => GUI.drawn.Where(d => d.kind == "button").ToArray();

    [Fact]
    public void LevelGridUnlocksUpToTheSavedLevelAndLoadsOnlyUnlockedOnes()
    {
        PlayerPrefs.SetInt("Level", 3);
        Play.Add<LevelSelection>();
        Play.Frames(1);
        // The three textures are expected in exactly this order: background, frame, then the level
        // sheet.
        Assert.Equal(new[] { "level-bg", "level_frame", "levels" }, GUI.drawn.Where(d => d.kind == "texture").Select(d => d.image));
        // With level 3 saved, buttons 1 to 3 are expected to use the "unlocked" background and 4
        // to 20 "locked", so the saved value counts as unlocked.
        Assert.Equal(Enumerable.Range(1, 20).Select(n => n <= 3 ? "unlocked" : "locked"), Buttons().Select(b => b.image));
        // Button index 3 is level 4, which is locked, so nothing loads and the level name stays
        // empty. Index 1 is level 2 and loads the scene named "2".
        Play.Click(Buttons()[3]);
        Assert.Equal("", Application.loadedLevelName);
        Play.Click(Buttons()[1]);
        Assert.Equal("2", Application.loadedLevelName);
    }

    static LevelsMenuScript LevelsMenu()
    {
        var menu = Play.Add<LevelsMenuScript>();
        // The GUITexture is assigned before the first frame runs, so the script has it from its
        // first update.
        menu.gui_Texture = menu.gameObject.AddComponent<GUITexture>();
        Play.Frames(1);
        return menu;
    }

    static string[] Labels() => GUI.drawn.Where(d => d.kind == "label").Select(d => d.text).ToArray();

    [Fact]
    public void LevelsMapPagesThroughTwentyLevelsAndLoadsTheGameOrTheMainMenu()
    {
        PlayerPrefs.SetInt("Level", 2);
        LevelsMenu();
        // A page holds 12 levels. Going forward shows the remaining 8 (13 to 20), and going back
        // restores a full page of 12.
        Assert.Equal(Enumerable.Range(1, 12).Select(n => "" + n), Labels());
        Play.Click(Play.Find("button", "n-off"));
        Play.Frames(1);
        Assert.Equal(Enumerable.Range(13, 8).Select(n => "" + n), Labels());
        Play.Click(Play.Find("button", "b-off"));
        Play.Frames(1);
        Assert.Equal(12, Labels().Length);
        // Matching on the image name picks the unlocked tiles. The third one drawn must not load
        // anything, while the second loads GamePlay and leaves activeLevelIndex at 1.
        var tiles = GUI.drawn.Where(d => d.image == "unlocked-off").ToArray();
        Play.Click(tiles[2]);
        Assert.Equal("", Application.loadedLevelName);
        Play.Click(tiles[1]);
        Assert.Equal("GamePlay", Application.loadedLevelName);
        Assert.Equal(1, GameManager.activeLevelIndex);
        Play.Frames(1);
        // The loading texture appears only in the frame after the click, which is why one more
        // frame runs first.
        Assert.NotNull(Play.Find("texture", "loading"));
        Play.Click(Play.Find("button", "back-off"));
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void StarsLightAtTenThirtyAndFifty()
    {
        // Each pair of scores lies just under and exactly on a threshold. Star images come in
        // threes per level, so counting the lit ones gives 0, 1, 1, 2, 2, 3, which shows that
        // reaching 10, 30 or 50 exactly lights the star.
        int[] scores = { 9, 10, 29, 30, 49, 50 };
        for (int n = 1; n <= 6; n++) PlayerPrefs.SetInt("Level" + n, scores[n - 1]);
        LevelsMenu();
        var stars = GUI.drawn.Where(d => d.image == "on-stars" || d.image == "off-stars").Chunk(3).Select(c => c.Count(d => d.image == "on-stars"));
        Assert.Equal(new[] { 0, 1, 1, 2, 2, 3 }, stars.Take(6));
    }

    static stageController Picker()
    {
        var stage = Play.Add<stageController>("Stage");
        // The picker needs an AudioSource on its own object for the music and click assertions
        // below.
        stage.gameObject.AddComponent<AudioSource>();
        stage.bikes = new[] { "HayabusaBike", "HarleyVRodDef", "HarleyVRodRed" }.Select(n => new GameObject(n)).ToArray();
        Play.Frames(1);
        return stage;
    }

    [Fact]
    public void BikePickerEasesToTheNextBikeAndSelectStartsASingleRace()
    {
        var stage = Picker();
        Assert.True(stage.audio.loop && stage.audio.isPlaying);
        Assert.Contains(stage.audio.clip.name, new[] { "bg1", "bg2", "bg3" });
        Assert.Equal(new[] { true, false, false }, stage.bikes.Select(b => b.activeSelf));
        // 120 frames at 1/60 s is two seconds, by which time the stage is expected to have risen
        // to between 9 and 11.
        Play.Frames(120);
        Assert.InRange(stage.transform.position.y, 9, 11);
        CoverController.opened = false;
        Play.Click(Buttons()[0]);
        // The click does not swap bikes at once. After another 240 frames (4 s), the second bike
        // is the only one active and is the selected one.
        Assert.Equal(new[] { true, false, false }, stage.bikes.Select(b => b.activeSelf));
        Play.Frames(240);
        Assert.Equal(new[] { false, true, false }, stage.bikes.Select(b => b.activeSelf));
        Assert.True(CoverController.opened);
        Assert.Equal("HarleyVRodDef", GameManager.selected_bike);
        GameManager.raceType = "single";
        GameManager.currentGameScore = 5;
        // With raceType "single", the select button is expected to play menu_click, zero the score
        // and load SingleRace.
        Play.Click(Buttons()[3]);
        Assert.Equal("menu_click", stage.audio.lastOneShot.name);
        Assert.Equal(0, GameManager.currentGameScore);
        Assert.Equal("SingleRace", Application.loadedLevelName);
    }

    [Fact]
    public void PickerWrapsAroundAndSelectOrBackPicksTheNextPanel()
    {
        Picker();
        // From the first bike, button 1 wraps back to the last one, and button 0 then wraps
        // forward to the first. One frame is enough for selected_bike to change.
        Play.Click(Buttons()[1]);
        Play.Frames(1);
        Assert.Equal("HarleyVRodRed", GameManager.selected_bike);
        Play.Click(Buttons()[0]);
        Play.Frames(1);
        Assert.Equal("HayabusaBike", GameManager.selected_bike);
        // Garage is loaded first so the last assertion can show that the back button leaves the
        // loaded scene at Garage.
        Application.LoadLevel("Garage");
        GameManager.raceType = "career";
        // In a career race, Sprint leads to the lap map panel and Laps to the plain map panel.
        foreach (var (mode, panel) in new[] { ("Sprint", "MapLapSelection"), ("Laps", "MapSelection") })
        {
            GameManager.raceModesType = mode;
            Play.Click(Buttons()[3]);
            Assert.Equal(panel, GameManager.activeSelectionLevel);
        }
        Play.Click(Buttons()[2]);
        Assert.Equal("RaceTypeSelection", GameManager.activeSelectionLevel);
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    [Fact]
    public void OnlyTheActiveSelectionPanelStays()
    {
        GameManager.activeSelectionLevel = "MapSelection";
        var panels = Play.Add<StartingSelectionController>();
        panels.Levels = new[] { "RaceTypeSelection", "MapSelection", "MapLapSelection" }.Select(n => new GameObject(n)).ToArray();
        Play.Frames(1);
        // Only the panel named by activeSelectionLevel stays active, and the others are switched
        // off.
        Assert.Equal(new[] { false, true, false }, panels.Levels.Select(l => l.activeSelf));
    }

    [Fact]
    public void GarageCoversSlideOutAndHomeWhileOpened()
    {
        var covers = new[] { "Back", "Right", "Front", "Left", "Roof" }.Select(n => Play.Add<CoverController>(n).transform).ToArray();
        // 600 frames is ten seconds. Back and Front end about 10 along +z and -z, Right and Left
        // along +x and -x, and Roof stays at the origin.
        Play.Frames(600);
        var outside = new[] { new Vector3(0, 0, 10), new Vector3(10, 0, 0), new Vector3(0, 0, -10), new Vector3(-10, 0, 0), Vector3.zero };
        Assert.All(outside.Zip(covers), p => Assert.True(Vector3.Distance(p.First, p.Second.position) < 0.1f));
        CoverController.opened = true;
        // With opened set, ten more seconds bring every cover back within 0.01 of the origin.
        Play.Frames(600);
        Assert.All(covers, c => Assert.True(c.position.magnitude < 0.01f));
    }
}
