/*
 * Base class for the tests. Each test resets the engine host onto its own temporary folder, puts
 * the static save slot numbers back to -1 and registers the scenes, then drives frames and input
 * through EngineHost. Dispose deletes the folder. Parallel runs are turned off because the
 * engine's Time, Input, Screen and PlayerPrefs state is static and shared by every test.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh engine with its own data folder and the example's scenes.</summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// A new GUID folder per test keeps one test's saved files from reaching the next; Dispose
    /// removes it with everything in it.
    /// </summary>
    protected readonly string Data = Path.Combine(Path.GetTempPath(), "maze-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        EngineHost.Reset(Data);
        Directory.CreateDirectory(Data);
        // The slot numbers are static, so each test must set them back before its own scenes run.
        AutoSaveGameScript.CurrentSaveSlot = -1;
        AutoSaveGameScript.SubSlot = -1;
        Scenes.Register();
    }

    public virtual void Dispose() => Directory.Delete(Data, true);

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();

    protected static void Escape()
    {
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
    }

    /// <summary>A finger down on the point for one frame, then lifted.</summary>
    protected static void Touch(Vector3 point)
    {
        EngineHost.HoldMouse(point);
        EngineHost.Frame();
        EngineHost.ReleaseMouse();
        EngineHost.Frame();
    }

    protected static Texture2D Picture(int width, int height, Color color)
    {
        var picture = new Texture2D(width, height, TextureFormat.RGB24, false);
        for (int y = 0; y < height; y++)
            for (int x = 0; x < width; x++) picture.SetPixel(x, y, color);
        return picture;
    }

    protected static Texture2D Read(string file)
    {
        // LoadImage takes the size of the image it reads, so 2 by 2 is replaced; the assert fails
        // if the file is missing or is not an image.
        var picture = new Texture2D(2, 2, TextureFormat.RGB24, false);
        Assert.True(picture.LoadImage((byte[])SaveLoad.LoadFile(file)));
        return picture;
    }
}
