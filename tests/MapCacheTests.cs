/*
 * These tests cover the map picture cache that the loader fills when the main menu starts, both
 * offline from the bundled maps and online from pictures that a local MapServer serves out of a
 * temporary folder. They also cover the component that swaps in a freshly downloaded texture. Each
 * test instance gets its own served folder and server, and the constructor points HTTP_PROXY at
 * that server, which Dispose undoes. Online tests write the index and pictures with Serve before
 * StartOnline loads the menu, so each file exists before the loader asks for it.
 */
using System;
using System.IO;
using System.Linq;
using MapServerStandIn;
using UnityEngine;
using Xunit;

/// <summary>Jobs 5 and 6: the map cache at start, offline and through the map server stand-in, and the fresh texture.</summary>
public class MapCacheTests : GameTest
{
    /// <summary>
    /// A new GUID names the served root for each instance, so test instances don't write into each
    /// other's files.
    /// </summary>
    readonly string served = Path.Combine(Path.GetTempPath(), "maze-tests", Guid.NewGuid().ToString("N"));
    readonly MapServer server;

    public MapCacheTests()
    {
        server = new MapServer(served);
        // Web traffic that honours the HTTP_PROXY variable is routed to the local server's proxy
        // address.
        Environment.SetEnvironmentVariable("HTTP_PROXY", server.ProxyUrl);
    }

    public override void Dispose()
    {
        // The proxy is cleared before the server stops, so later code doesn't send requests to a
        // closed proxy.
        Environment.SetEnvironmentVariable("HTTP_PROXY", null);
        server.Dispose();
        // The check covers tests that never served a file, because Serve is what creates the
        // folder.
        if (Directory.Exists(served)) Directory.Delete(served, true);
        base.Dispose();
    }

    static LoadMapPicFromServerScript Loader => Get<LoadMapPicFromServerScript>("_MapPicLoader_");
    static string Status => Get<GUIText>("MapLoadingStatusText").text;

    void Serve(string path, byte[] body)
    {
        // The path is relative to the served root and may hold subfolders, which are created
        // first, e.g. "aspheron/mappics/gen2/level1/default/..." becomes nested folders.
        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(served, path)));
        File.WriteAllBytes(Path.Combine(served, path), body);
    }

    /// <summary>A picture of noise, so its PNG is larger than the 10689 bytes that count as a failed download.</summary>
    static Texture2D Noise(int size)
    {
        // Seeding with the size makes Noise(n) repeatable, so a test rebuilds the expected pixels
        // by calling Noise again with the same size.
        var random = new System.Random(size);
        var picture = Picture(size, size, new Color());
        for (int y = 0; y < size; y++)
            for (int x = 0; x < size; x++) picture.SetPixel(x, y, new Color(random.Next(256) / 255f, random.Next(256) / 255f, random.Next(256) / 255f));
        return picture;
    }

    /// <summary>
    /// Every index built here starts with this header, and the broken-index test uses a truncated
    /// copy of it.
    /// </summary>
    const string Header = "<AspheronDataFile>ALTernative<AspheronDataFileOK><AspheronDataFileEnd>BraveNix<AspheronDataFileEndOK>";

    /// <summary>
    /// Builds one scene whose side count is the number of arguments, with a maps tag per side
    /// numbered from 1; e.g. Index(2, 2) gives two sides of two maps each.
    /// </summary>
    static string Index(params int[] mapsPerSide) =>
        Header + "<a_TotalLevelScenes>1<z_TotalLevelScenes><a_TotalLevel1sides>" + mapsPerSide.Length + "<z_TotalLevel1sides>" +
        string.Concat(mapsPerSide.Select((maps, i) => "<a_TotalLevel1side" + (i + 1) + "maps>" + maps + "<z_TotalLevel1side" + (i + 1) + "maps>"));

    /// <summary>Loads the main menu with the loader online and plays until its indicator hides.</summary>
    void StartOnline(string index)
    {
        Serve("aspheron/mappics/gen2/AspheronDataFile.bin", System.Text.Encoding.UTF8.GetBytes(index));
        EngineHost.LoadLevel("MainMenu");
        // Offline mode is switched off on the loader that the scene load created.
        Loader.isOfflineMode = false;
        // The loading box turning fully transparent marks the end of loading, whether it succeeded
        // or failed, and the wait gives up after 2000.
        Assert.True(EngineHost.RunUntil(() => Loader.LoadingBox.color.a == 0, 2000));
        Assert.Equal(0, Loader.PrefabCreated);
        Assert.Equal(0f, Loader.LoadingArrow.color.a);
    }

    [Fact]
    public void OfflineTheBundledMapsAreWrittenToTheCache()
    {
        EngineHost.LoadLevel("MainMenu");
        EngineHost.Frame();
        // The 16 bundled maps, numbered 0 to 15, must each be cached after a single frame.
        for (int n = 0; n < 16; n++)
        {
            var map = Read(Data + "/gen2_level1_default" + n + "_MapPic.bin");
            Assert.Equal(Scenes.Map(n).GetPixels(), map.GetPixels());
        }
        Assert.Equal("Now you can play", Status);
        Assert.Equal((0f, 0f), (Loader.LoadingBox.color.a, Loader.LoadingArrow.color.a));
        // The status message is cleared within 50 frames.
        EngineHost.Frames(50);
        Assert.Equal("", Status);

        // The cache file name is built from level, side and number, here
        // gen2_level2_front3_MapPic.bin.
        Loader.SaveMapPic("level2", "front", 3, Scenes.Map(0));
        Assert.Equal(Scenes.Map(0).GetPixels(), Read(Data + "/gen2_level2_front3_MapPic.bin").GetPixels());
        Assert.Equal(0, Loader.PrefabCreated);
    }

    [Fact]
    public void OnlineEachServedPictureIsCachedUnderItsSideAndNumber()
    {
        string[] names = { "default1", "default2", "front1", "front2" };
        // The side folder is the name with its trailing digit trimmed, e.g. "front2" goes under
        // "front". Each picture uses a different noise size from 60 to 63, so files mixed up
        // between names would fail.
        foreach (var (name, i) in names.Select((name, i) => (name, i)))
            Serve("aspheron/mappics/gen2/level1/" + name.TrimEnd('1', '2') + "/gen2_level1_" + name + "_web.png", Noise(60 + i).EncodeToPNG());
        StartOnline(Index(2, 2));
        foreach (var (name, i) in names.Select((name, i) => (name, i)))
            Assert.Equal(Noise(60 + i).GetPixels(), Read(Data + "/gen2_level1_" + name + "_MapPic.bin").GetPixels());
        Assert.Equal("Now you can play", Status);
    }

    [Fact]
    public void OnlineAnEmptySceneOrSideIsSkipped()
    {
        Serve("aspheron/mappics/gen2/level2/front/gen2_level2_front1_web.png", Noise(60).EncodeToPNG());
        // Level 1 has no sides, and the first side of level 2 has no maps. The loader must skip
        // both and still fetch the single map of the second side, which it looks up under front.
        StartOnline(Header + "<a_TotalLevelScenes>2<z_TotalLevelScenes><a_TotalLevel1sides>0<z_TotalLevel1sides><a_TotalLevel2sides>2<z_TotalLevel2sides>" +
            "<a_TotalLevel2side1maps>0<z_TotalLevel2side1maps><a_TotalLevel2side2maps>1<z_TotalLevel2side2maps>");
        Assert.Equal(Noise(60).GetPixels(), Read(Data + "/gen2_level2_front1_MapPic.bin").GetPixels());
        Assert.Equal("Now you can play", Status);
    }

    [Fact]
    public void OnlineABrokenIndexOrAMissingPictureShowsTheErrorAndStops()
    {
        // The three indexes are one with no markers, a truncated header, and a well-formed index
        // that claims zero scenes; each must give the data-file error.
        foreach (string index in new[] { "no markers in this index file", "<AspheronDataFile>ALTernative", Index(1).Replace("Scenes>1", "Scenes>0") })
        {
            // Each attempt needs a fresh engine and scene list, because StartOnline loads the main
            // menu from scratch.
            EngineHost.Reset(Data);
            Scenes.Register();
            StartOnline(index);
            Assert.StartsWith("Can't load Asphaeron DataFile.", Status);
        }

        EngineHost.Reset(Data);
        Scenes.Register();
        // The index names one map but no picture is served, so the map-file error appears and
        // nothing is cached.
        StartOnline(Index(1));
        Assert.StartsWith("Can't load MapFile.", Status);
        Assert.Null(SaveLoad.LoadFile(Data + "/gen2_level1_default1_MapPic.bin"));
    }

    [Fact]
    public void AFreshTextureReplacesTheOldOneOnlyWhenItLoads()
    {
        Serve("game/UpdateFiles/MainMenu/MainMenuBuild_BIOS.jpg", Noise(64).EncodeToPNG());
        var old = Picture(4, 4, new Color());
        EngineHost.Build(() =>
        {
            // "Fresh" keeps the component's default address, which the served path must match,
            // while "Stale" points at a file that doesn't exist.
            foreach (var (name, url) in new[] { ("Fresh", (string)null), ("Stale", "http://updates.example/missing.jpg") })
            {
                var board = new GameObject(name);
                board.AddComponent<Renderer>().material.mainTexture = old;
                var loader = board.AddComponent<FreshTextureLoadScript>();
                loader.NeedLoad = true;
                if (url != null) loader.Mapurl = url;
            }
        });
        // Two LOAD log lines, one per board, show that both downloads have finished or failed.
        Assert.True(EngineHost.RunUntil(() => EngineHost.Log.Count(l => l.Contains("LOAD")) == 2, 2000));
        var texture = Get<Renderer>("Fresh").material.mainTexture;
        Assert.Equal((64, FilterMode.Trilinear, 9), (texture.width, texture.filterMode, texture.anisoLevel));
        // A failed download leaves the very same old texture object on the board.
        Assert.Same(old, Get<Renderer>("Stale").material.mainTexture);
    }
}
