/*
 * These tests cover the older menus: an immediate-mode main menu driven by taps at GUI
 * coordinates, new-game slot panels that show saves and slide up, a scene that saves and reloads a
 * screenshot, and bilinear texture scaling.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 13 to 15: the older menus and the screenshot test scene.</summary>
public class OlderMenuTests : GameTest
{
    /// <summary>A tap at a point of the immediate-mode GUI, whose y runs from the top.</summary>
    static void Tap(float x, float y) => Touch(new Vector3(x + 5, Screen.height - y - 5, 0));

    /// <summary>
    /// The test calls this again after the first scene load, because loading the game scene removes
    /// the menu object.
    /// </summary>
    static void BuildMenu() => EngineHost.Build(() => new GameObject("OldMenu").AddComponent<TEST_MainMenuScript>());

    [Fact]
    public void ImmediateModeMenuMakesAHeroAndPlaysOrContinues()
    {
        PlayerPrefs.SetFloat("Slot1sub1_Player_Health", 50);
        // The test treats slot 2 as used and slot 1 as empty, which ties a used slot to its
        // Player_Pos_X key. Slot 1's health is set so the test can show that a new hero resets it
        // to 0.
        PlayerPrefs.SetFloat("Slot2sub1_Player_Pos_X", 3);
        PlayerPrefs.SetFloat("Slot2sub1_Player_Health", 70);
        BuildMenu();
        Tap(445, 32);                 // New Game
        Tap(521, 123);                // used slot 2: asks first
        // No slot is chosen while the overwrite question is open.
        Assert.Equal(-1, AutoSaveGameScript.CurrentSaveSlot);
        Tap(625, 523);                // No
        Tap(125, 137);                // empty slot 1: the hero maker
        Assert.Equal(1, AutoSaveGameScript.CurrentSaveSlot);
        EngineHost.TypeOnKeyboard("Bob");
        // Each tap steps one appearance option, and together these taps must give the skin code
        // checked after Play.
        Tap(845, 184);                // suit 1
        Tap(845, 285);                // addons 2
        Tap(845, 285);
        Tap(733, 493);                // head addons 1
        Tap(432, 594);                // Play
        Assert.Equal("RGPPlayerEngineScene", Application.loadedLevelName);
        Assert.Equal(("Bob", "S100000100101"), (PlayerPrefs.GetString("Slot1sub1_Player_Name"), PlayerPrefs.GetString("Slot1sub1_Player_Skin")));
        Assert.Equal(0f, PlayerPrefs.GetFloat("Slot1sub1_Player_Health"));

        BuildMenu();
        Tap(535, 152);                // Continue
        Tap(521, 123);                // used slot 2
        Assert.Equal(2, AutoSaveGameScript.CurrentSaveSlot);
        // Continuing keeps the stored health, unlike starting a new game.
        Assert.Equal(70f, PlayerPrefs.GetFloat("Slot2sub1_Player_Health"));
        Assert.Equal("RGPPlayerEngineScene", Application.loadedLevelName);
        Assert.False(Find("OldMenu"));
    }

    [Fact]
    public void NewGamePanelsShowTheSlotsSlideUpAndPickOne()
    {
        // Slots 1 and 3 are filled, while 2 and 4 stay empty.
        foreach (int slot in new[] { 1, 3 })
        {
            string key = "Slot" + slot + "sub1_";
            PlayerPrefs.SetFloat(key + "Player_Pos_X", 2);
            PlayerPrefs.SetString(key + "Player_Location", "Cave " + slot);
            PlayerPrefs.SetInt(key + "Player_Level", 4);
            PlayerPrefs.SetFloat(key + "Player_Exp", 12);
            PlayerPrefs.SetFloat(key + "Player_Health", 80);
            PlayerPrefs.SetFloat(key + "Player_Energy", 30);
            SaveLoad.SaveFile(Data + "/" + key + "ScreenPic.bin", Picture(360, 270, new Color(0, 1, 0)).EncodeToPNG());
        }
        EngineHost.Build(() =>
        {
            // The menu starts at y 3, and after the first frame the items sit at -2.
            new GameObject("NewGameMenu").transform.localPosition = new Vector3(0, 3, 0);
            new GameObject("NewGameItems").AddComponent<NewGameItemsMover>();
            for (int n = 1; n <= 4; n++)
            {
                foreach (string part in new[] { "PlayerName", "Location", "PlayerLevel", "PlayerHealth" })
                    new GameObject("NewGameSlot" + n + part).AddComponent<TextMesh>();
                var picture = new GameObject("NewGameSlot" + n + "Pic");
                picture.AddComponent<Renderer>();
                picture.AddComponent<NewGameItemClick>().SettingSlot = n;
            }
        });
        EngineHost.Frame();
        Assert.Equal("<Slot 2 is empty>", Get<TextMesh>("NewGameSlot2PlayerName").text);
        Assert.Equal(new[] { "Cave 3", "Level: 4   Exp: 12", "Health: 80   Energy: 30" },
            new[] { "Location", "PlayerLevel", "PlayerHealth" }.Select(part => Get<TextMesh>("NewGameSlot3" + part).text));
        Assert.Equal(360, Get<Renderer>("NewGameSlot1Pic").material.mainTexture.width);
        Assert.Equal(-2f, Find("NewGameItems").transform.localPosition.y);

        Get<NewGameItemsMover>("NewGameItems").ActivateMoveUp();
        // ActivateMoveUp moves the items to -1.5 and the menu to 0 at once. The items then slide
        // up, passing about -0.7 after 10 frames and reaching 0 by 20.
        Assert.Equal((-1.5f, 0f), (Find("NewGameItems").transform.localPosition.y, Find("NewGameMenu").transform.localPosition.y));
        EngineHost.Frames(10);
        Assert.InRange(Find("NewGameItems").transform.localPosition.y, -0.8f, -0.6f);
        EngineHost.Frames(10);
        Assert.Equal(0f, Find("NewGameItems").transform.localPosition.y);

        EngineHost.Click(Find("NewGameSlot3Pic"));
        EngineHost.Frame();
        // Clicking a slot picture picks that slot with sub-slot 1 and loads the game scene.
        Assert.Equal((3, 1), (AutoSaveGameScript.CurrentSaveSlot, AutoSaveGameScript.SubSlot));
        Assert.Equal("RGPPlayerEngineScene", Application.loadedLevelName);
    }

    [Fact]
    public void ScreenshotSceneStoresAndReloadsTheScreenAndEscapeQuits()
    {
        EngineHost.Build(() =>
        {
            new GameObject("SpeedInfoText").AddComponent<GUIText>();
            new GameObject("ScreenCube").AddComponent<Renderer>();
            new GameObject("Tester").AddComponent<SaveScreenShotTest1>();
            new GameObject("ExitButton").AddComponent<TEST_ExitButton>();
        });
        EngineHost.Frame();
        // The status shows the saving message in the first frame, then the file path once the
        // 128×128 shot is written, then "Try Load" once the shot is placed on the cube. A hundred
        // frames pass between each of these stages.
        Assert.Equal("SAVING !!! ", Get<GUIText>("SpeedInfoText").text);
        EngineHost.Frames(100);
        string file = Data + "/Slot1ScreenPic.bin";
        Assert.Equal("SP: " + file, Get<GUIText>("SpeedInfoText").text);
        var saved = Read(file);
        Assert.Equal((128, 128, 0f), (saved.width, saved.height, saved.GetPixel(3, 3).r));
        EngineHost.Frames(100);
        Assert.Equal("Try Load", Get<GUIText>("SpeedInfoText").text);
        Assert.Equal(128, Get<Renderer>("ScreenCube").material.mainTexture.height);
        Assert.DoesNotContain(EngineHost.Log, line => line.StartsWith("Error"));

        EngineHost.PressKey(KeyCode.Escape);
        // Quit is requested on the second frame after the key press, not on the first.
        EngineHost.Frame();
        Assert.False(EngineHost.QuitRequested);
        EngineHost.Frame();
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void BilinearScalingBlendsNeighbouringPixels()
    {
        // A black pixel beside a white one is scaled to 4×2, and the expected first row 0, 0.25,
        // 0.75, 1 blends the two source pixels in quarter steps.
        var picture = Picture(2, 1, new Color(0, 0, 0));
        picture.SetPixel(1, 0, new Color(1, 1, 1));
        _TextureScaleScript.Bilinear(picture, 4, 2);
        Assert.Equal((4, 2), (picture.width, picture.height));
        Assert.Equal(new[] { 0f, 0.25f, 0.75f, 1f }, picture.GetPixels().Take(4).Select(c => c.r));
    }
}
