/*
 * Runs the level scene on 8 by 8 maps that are written as PNG files into the test's data folder.
 * Save slot 1, sub-slot 1 is chosen so that the PlayerPrefs keys these tests set and check begin
 * with Slot1sub1_. Each test loads Level1, then steps frames and feeds mouse holds, tilt and key
 * presses through EngineHost. Where the scene moves over several frames, the test waits with
 * RunUntil. The ball's cell is its local x and z, and only those two are compared.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 7 to 12: the level scene, on small maps drawn here. The ball starts on (1, 1).</summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// Pure red marks a wall pixel; CacheMap leaves the floor black and draws the goal in
    /// Color.green.
    /// </summary>
    static readonly Color Wall = new Color(1, 0, 0);

    static PlayerMoveScript Player => Get<PlayerMoveScript>("PlayerBall");
    static LoadPictureMapScript Holder => Get<LoadPictureMapScript>("_DataHolder_");
    static Vector3 Ball => Find("PlayerBall").transform.localPosition;

    /// <summary>An 8 by 8 map of side "default" + side, walled round the edge, with the goal where given.</summary>
    void CacheMap(int side, int goalX = -1, int goalY = -1)
    {
        var map = Picture(8, 8, new Color(0, 0, 0));
        // The border of an 8 by 8 picture holds 8 * 4 - 4 = 28 pixels, which is the block count
        // the first test expects.
        for (int i = 0; i < 8; i++)
        {
            map.SetPixel(i, 0, Wall); map.SetPixel(i, 7, Wall); map.SetPixel(0, i, Wall); map.SetPixel(7, i, Wall);
        }
        // With the default goal of (-1, -1), SetPixel falls outside the texture and does nothing,
        // so that map has no goal at all.
        map.SetPixel(goalX, goalY, Color.green);
        // The side number is appended to "default", so side 2 is written as
        // gen2_level1_default2_MapPic.bin. Without this file the level does not start, as the
        // uncached-side test shows.
        SaveLoad.SaveFile(Data + "/gen2_level1_default" + side + "_MapPic.bin", map.EncodeToPNG());
    }

    static void StartLevel()
    {
        AutoSaveGameScript.CurrentSaveSlot = 1;
        AutoSaveGameScript.SubSlot = 1;
        EngineHost.LoadLevel("Level1");
        // The checks right after StartLevel rely on one frame being enough to place the ball and
        // the blocks.
        EngineHost.Frame();
    }

    static void Press(string button)
    {
        // The button is held for one frame and then released. The test then waits up to 100 frames
        // for CanArrowsPress to turn true again, so the move has ended before the position is
        // read.
        EngineHost.HoldMouse(Scenes.CentreOf(Get<GUITexture>(button)));
        EngineHost.Frame();
        EngineHost.ReleaseMouse();
        Assert.True(EngineHost.RunUntil(() => Player.CanArrowsPress, 100));
    }

    /// <summary>
    /// Exact float equality on x and z; y is never compared.
    /// </summary>
    static void AssertAt(float x, float z) => Assert.Equal((x, z), (Ball.x, Ball.z));

    [Fact]
    public void NewGameStartsOnTheStartCellWithABlockOnEachWallPixel()
    {
        CacheMap(1);
        StartLevel();
        Assert.True(Player.LevelLoadedOK && Player.GameStarted);
        AssertAt(1, 1);
        var blocks = Holder.BlockGrid.SelectMany(row => row.subArray).Where(b => b != null).ToList();
        Assert.Equal(28, blocks.Count);
        // The outer index is the pixel row (z) and the inner index is the column (x), so row 7,
        // column 3 sits at x 3, z 7.
        Assert.Equal(new Vector3(3, 0, 7), Holder.BlockGrid[7].subArray[3].transform.localPosition);
        // The start cell is floor, so its slot in the grid stays null.
        Assert.Null(Holder.BlockGrid[1].subArray[1]);
        EngineHost.Frames(60);
        Assert.Equal(1f, blocks[0].transform.localScale.x);
    }

    [Fact]
    public void ContinuedGameStartsOnTheSavedCell()
    {
        CacheMap(2);
        PlayerPrefs.SetString("Slot1sub1_SlotIsGen2", "It'sContinue");
        PlayerPrefs.SetInt("Slot1sub1_Player_BoxSideNum", 2);
        PlayerPrefs.SetFloat("Slot1sub1_Player_Pos_X", 3);
        PlayerPrefs.SetFloat("Slot1sub1_Player_Pos_Z", 4);
        StartLevel();
        // Side 2 and cell (3, 4) come from the saved keys instead of the default start; side 2's
        // map is cached above so that the level can start.
        Assert.Equal(2, Holder.CurrentBoxSideNum);
        AssertAt(3, 4);
    }

    [Fact]
    public void ASideWhosePictureIsNotCachedDoesNotStart()
    {
        // No map file is written here, so the level logs that the picture is not cached and sets
        // neither flag.
        StartLevel();
        Assert.False(Player.LevelLoadedOK || Player.GameStarted);
        Assert.Contains(EngineHost.Log, line => line.StartsWith("Map picture is not cached"));
    }

    [Fact]
    public void ArrowsMoveOneCellWallsBlockAndTiltMovesWhenSwitchedOn()
    {
        CacheMap(1);
        StartLevel();
        EngineHost.SetScreen(2048, 1536);
        EngineHost.Frame();
        Assert.Equal(new Rect(296, 528, 256, 256), Player.Button_Up.pixelInset);
        Press("Button_Up");
        // Up moves the ball from (1, 1) to (1, 2); Left would enter x 0, which is wall, so the
        // ball stays where it is.
        AssertAt(1, 2);
        Press("Button_Left");
        AssertAt(1, 2);

        Press("GyroscopeButton");
        Assert.Same(Player.GyroscopeON, Player.GyroscopeEnabledButton.texture);
        // A tilt of -0.3 on y held for one frame moves the ball one cell toward +x, from (1, 2) to
        // (2, 2). The tilt is set back to zero before the wait, so the ball takes only that one
        // step.
        EngineHost.Tilt(new Vector3(0, -0.3f, 0));
        EngineHost.Frame();
        EngineHost.Tilt(new Vector3(0, 0, 0));
        Assert.True(EngineHost.RunUntil(() => Player.CanArrowsPress, 100));
        AssertAt(2, 2);
        EngineHost.Tilt(new Vector3(0.1f, 0, 0));
        EngineHost.Frames(20);
        AssertAt(2, 2);
        Press("GyroscopeButton");
        Assert.Same(Player.GyroscopeOFF, Player.GyroscopeEnabledButton.texture);
    }

    [Fact]
    public void TheGoalShowsTheExitMessageDropsTheBlocksAndLoadsTheNextSide()
    {
        // The goal is at (2, 1), one cell right of the start. Side 2 is cached so that the next
        // side can load.
        CacheMap(1, 2, 1);
        CacheMap(2);
        StartLevel();
        // Kept so the test can check that it is gone after 60 frames and that a different block
        // later fills the same slot.
        var oldBlock = Holder.BlockGrid[0].subArray[0];
        EngineHost.Frames(60);
        EngineHost.HoldMouse(Scenes.CentreOf(Player.Button_Right));
        EngineHost.Frame();
        EngineHost.ReleaseMouse();
        // The exit message rising to y 0.5 marks reaching the goal. The game stays stopped until
        // the next side starts, and then the message drops back to -10.
        Assert.True(EngineHost.RunUntil(() => Find("ExitMessage").transform.position.y == 0.5f, 100));
        Assert.False(Player.GameStarted);
        EngineHost.Frames(60);
        Assert.False(oldBlock);
        Assert.True(EngineHost.RunUntil(() => Player.GameStarted, 200));
        Assert.Equal(2, Holder.CurrentBoxSideNum);
        Assert.Equal(-10f, Find("ExitMessage").transform.position.y);
        Assert.NotSame(oldBlock, Holder.BlockGrid[0].subArray[0]);
        AssertAt(1, 1);
    }

    [Fact]
    public void TheSaveButtonSavesTheSlotAndAScreenshot()
    {
        // No map is cached yet, so the level never starts and holding Save for 100 frames writes
        // neither a slot nor a screenshot; a missing key reads as the empty string.
        StartLevel();
        EngineHost.HoldMouse(Scenes.CentreOf(Player.SaveButton));
        EngineHost.Frames(100);
        Assert.Equal("", PlayerPrefs.GetString("Slot1sub1_SlotIsGen2"));
        Assert.Null(SaveLoad.LoadFile(Data + "/Slot1sub1_ScreenPic.bin"));
        EngineHost.ReleaseMouse();

        CacheMap(1);
        StartLevel();
        // Up moves the ball to (1, 2), which the saved position of X 1, Y 0, Z 2 records.
        Press("Button_Up");
        EngineHost.HoldMouse(Scenes.CentreOf(Player.SaveButton));
        EngineHost.Frame();
        EngineHost.ReleaseMouse();
        Assert.True(EngineHost.RunUntil(() => Get<GUIText>("LoadingStatusText").text == "Save complete.", 200));
        Assert.Equal(new[] { 1f, 0f, 2f }, new[] { "X", "Y", "Z" }.Select(a => PlayerPrefs.GetFloat("Slot1sub1_Player_Pos_" + a)));
        Assert.Equal(("Level1", "default", 1), (PlayerPrefs.GetString("Slot1sub1_LevelName"), PlayerPrefs.GetString("Slot1sub1_Player_LevelBoxSide"), PlayerPrefs.GetInt("Slot1sub1_Player_BoxSideNum")));
        Assert.Equal("It'sContinue", PlayerPrefs.GetString("Slot1sub1_SlotIsGen2"));
        Assert.True(PlayerPrefs.GetInt("Slot1sub1_PlayTimeLeft") >= 1);
        var screenshot = Read(Data + "/Slot1sub1_ScreenPic.bin");
        Assert.Equal((360, 270), (screenshot.width, screenshot.height));
        // No line starts with "Error", so ReadPixels ran at the end of a frame; at any other time
        // the texture stub logs an error.
        Assert.DoesNotContain(EngineHost.Log, line => line.StartsWith("Error"));
    }

    [Fact]
    public void TheTimerCountsUpEscapeLeavesAndTheCameraFollows()
    {
        CacheMap(1);
        StartLevel();
        Assert.Equal("Time left: 0", Get<GUIText>("_PlayTimeGUIText").text);
        EngineHost.Frames(51);
        Assert.Equal("Time left: 1", Get<GUIText>("_PlayTimeGUIText").text);
        EngineHost.Frames(52);
        Assert.Equal("Time left: 2", Get<GUIText>("_PlayTimeGUIText").text);
        float height = Find("PlayerCamera").transform.position.y;
        // The camera starts between the two heights and is still lower one frame later.
        Assert.InRange(height, 0.1f, 9.9f);
        EngineHost.Frame();
        Assert.True(Find("PlayerCamera").transform.position.y < height);
        Escape();
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void TheDataSceneSendsEachObjectToTheHolderUntilConfirmed()
    {
        CacheMap(1);
        StartLevel();
        EngineHost.Frames(20);
        // Assert.Equal on the filtered log also checks the order, so MapData's arrival must come
        // before PlayerData's.
        Assert.Equal(new[] { "New data arrived from MapData", "New data arrived from PlayerData" }, EngineHost.Log.Where(l => l.StartsWith("New data")));
        Assert.Equal(2, EngineHost.Log.Count(l => l == "Data confirmed"));
        Assert.Single(EngineHost.Log, "FixedUpdate :: MapData");
    }
}
