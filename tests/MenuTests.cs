/*
 * These tests drive the main menu scene. Button clicks and Escape move the panels, which the tests
 * check by their x positions. The slot boxes read saved games from PlayerPrefs and screenshot
 * files, starting a new game writes default values, and the tests also cover the about text and
 * the sliding banner. Slot keys take the form "Slot{n}sub1_" followed by a field name, and tests
 * write them before LoadLevel so the menu finds them when it starts.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 4: the main menu scene.</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// CurrentMenu names the panel that is active at the moment.
    /// </summary>
    TitleMenuScript Menu => Get<TitleMenuScript>("_MenuHolder_");

    /// <summary>
    /// The expected values show the active panel at x 0.6 and the main menu moved to 100.6 while
    /// another panel is open.
    /// </summary>
    static float X(string panel) => Find(panel).transform.localPosition.x;

    void SaveSlot(int slot, string marker, bool screenshot)
    {
        PlayerPrefs.SetString("Slot" + slot + "sub1_SlotIsGen2", marker);
        PlayerPrefs.SetString("Slot" + slot + "sub1_LevelName", "Level1");
        // 238533 seconds is 172800 (2 days) + 64800 (18 hours) + 900 (15 minutes) + 33, which the
        // slot text must spell out.
        PlayerPrefs.SetInt("Slot" + slot + "sub1_PlayTimeLeft", 238533);
        if (screenshot) SaveLoad.SaveFile(Data + "/Slot" + slot + "sub1_ScreenPic.bin", Picture(360, 270, new Color(0, 0, 1)).EncodeToPNG());
    }

    [Fact]
    public void MenuButtonsPlaceThePanelsAndEscapeGoesBack()
    {
        EngineHost.LoadLevel("MainMenu");
        EngineHost.Frame();
        EngineHost.Click(Find("NewGameButton"));
        Assert.Equal("NewGame", Menu.CurrentMenu);
        Assert.Equal(new[] { 0.6f, 100.6f, 0f }, new[] { X("NewGameFolder"), X("MainMenuFolder"), X("SlotsFolder") });
        Escape();
        Assert.Equal("MainMenu", Menu.CurrentMenu);
        Assert.Equal(0.6f, X("MainMenuFolder"));

        EngineHost.Click(Find("AboutButton"));
        Assert.Equal(new[] { 0.6f, 100.6f, 100f }, new[] { X("AboutFolder"), X("MainMenuFolder"), X("SlotsFolder") });
        Escape();
        EngineHost.Click(Find("AboutButton"));
        Assert.Equal("MainMenu", Menu.CurrentMenu);

        EngineHost.Click(Find("ContinueButton"));
        Assert.Equal("Continue", Menu.CurrentMenu);
        Assert.Equal(0.6f, X("ContinueFolder"));
        Escape();
        Assert.Equal("MainMenu", Menu.CurrentMenu);

        // Escape does nothing from the overwrite prompt, and from the main menu it requests quit.
        Menu.SwitchTo_Folder_SlotOverWrite();
        Escape();
        Assert.Equal("SlotOverWrite", Menu.CurrentMenu);
        Assert.False(EngineHost.QuitRequested);
        Menu.SwitchTo_Folder_MainMenu();
        Escape();
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void SlotBoxesShowSavedSlotsAndOverwriteOrLoadThem()
    {
        SaveSlot(1, "It'sContinue", true);
        // Slot 2 holds a new-game marker and no screenshot, and the test expects it to show as an
        // empty slot with blank text.
        SaveSlot(2, "It'sNewGame", false);
        EngineHost.LoadLevel("MainMenu");
        EngineHost.Frame();
        Assert.Equal("PlayTime: 2 days 18 hours 15 minutes 33 seconds", Get<TextMesh>("SlotText1").text);
        var shown = (Texture2D)Get<Renderer>("SlotBox1").material.mainTexture;
        // A blue pixel in the slot box proves the saved screenshot was loaded rather than a
        // default picture.
        Assert.Equal((360, 270, 1f), (shown.width, shown.height, shown.GetPixel(5, 5).b));
        Assert.True(Get<SlotBoxScript>("SlotBox2").IsSlotEmpty);
        Assert.Equal("", Get<TextMesh>("SlotText2").text);

        EngineHost.Click(Find("NewGameButton"));
        // In the new-game panel, clicking a used slot opens the overwrite prompt instead of
        // starting a game.
        EngineHost.Click(Find("SlotBox1"));
        Assert.Equal("SlotOverWrite", Menu.CurrentMenu);
        Assert.Equal(0f, X("SlotOverWriteFolder"));

        Menu.SwitchTo_Folder_Continue();
        // Clicking the empty slot under Continue stays in the menu, while slot 1 loads its saved
        // LevelName and becomes the current slot.
        EngineHost.Click(Find("SlotBox2"));
        EngineHost.Frame();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        EngineHost.Click(Find("SlotBox1"));
        EngineHost.Frame();
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Equal(1, AutoSaveGameScript.CurrentSaveSlot);
    }

    [Fact]
    public void NewGameOnAnEmptySlotClearsItWritesDefaultsAndLoadsLevel1()
    {
        // Stale values in slot 3 show that a new game resets the slot's fields to zero.
        PlayerPrefs.SetFloat("Slot3sub1_Player_Pos_X", 5);
        PlayerPrefs.SetInt("Slot3sub1_PlayTimeLeft", 99);
        EngineHost.LoadLevel("MainMenu");
        EngineHost.Frame();
        EngineHost.Click(Find("NewGameButton"));
        EngineHost.Click(Find("SlotBox3"));
        Assert.Equal("Loading", Menu.CurrentMenu);
        Assert.Equal(0.6f, X("LoadingFolder"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("Slot3sub1_Player_Pos_X"));
        Assert.Equal(0, PlayerPrefs.GetInt("Slot3sub1_PlayTimeLeft"));
        Assert.Equal(new[] { "It'sNewGame", "Level1", "default", "TestPlayerName", "S111100000000" },
            new[] { "SlotIsGen2", "LevelName", "Player_LevelBoxSide", "Player_Name", "Player_Skin" }.Select(k => PlayerPrefs.GetString("Slot3sub1_" + k)));
        Assert.Equal(1, PlayerPrefs.GetInt("Slot3sub1_Player_BoxSideNum"));
        // The level loads within 20 frames rather than during the click itself.
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "Level1", 20));
    }

    [Fact]
    public void AboutTextIsSetAndTheBannerSlidesInAndOpensItsPage()
    {
        EngineHost.LoadLevel("MainMenu");
        Assert.StartsWith("Version 1.05\n\nCredits:", Get<TextMesh>("AboutText").text);
        EngineHost.Frames(50);
        float y = Find("BottomBanner").transform.localPosition.y;
        // After 50 frames the banner has risen between 0.29 and 0.31 above its start of -1.53. It
        // rests at -0.964 by frame 150, and by then it no longer needs to appear.
        Assert.InRange(y, -1.53f + 0.29f, -1.53f + 0.31f);
        EngineHost.Frames(100);
        Assert.Equal(-0.964f, Find("BottomBanner").transform.localPosition.y);
        Assert.False(Get<BottomBannerAppear>("BottomBanner").NeedToApear);
        EngineHost.Click(Find("BannerButton"));
        Assert.Contains("OpenURL: http://banner.example/game_page", EngineHost.Log);
    }
}
