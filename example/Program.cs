using System;
using UnityEngine;

/// <summary>
/// Does the engine's part: registers the scenes, loads the main menu and plays one session,
/// printing the game's own log. Data goes to the folder of PERSISTENT_DATA_PATH.
/// </summary>
public static class Program
{
    static void Say(string step) => Console.WriteLine("== " + step);

    static GameObject Find(string name) => GameObject.Find(name);

    static PlayerMoveScript Player() => Find("PlayerBall").GetComponent<PlayerMoveScript>();

    /// <summary>A finger on the on-screen button for one frame, then lifted.</summary>
    static void Hold(string button)
    {
        Say("Press " + button);
        EngineHost.HoldMouse(Scenes.CentreOf(Find(button).GetComponent<GUITexture>()));
        EngineHost.Frame();
        EngineHost.ReleaseMouse();
    }

    static void Press(string button)
    {
        Hold(button);
        EngineHost.RunUntil(() => Player().CanArrowsPress);
        Say("Ball at " + Player().transform.localPosition);
    }

    /// <summary>Touches a main-menu button, then slot 1, and plays until the level is loaded.</summary>
    static void PlaySlot1(string menuButton)
    {
        Say("Touch " + menuButton);
        EngineHost.Click(Find(menuButton));
        EngineHost.Frames(2);
        Say("Touch slot 1");
        EngineHost.Click(Find("SlotBox1"));
        EngineHost.RunUntil(() => Application.loadedLevelName == "Level1" && Player().LevelLoadedOK);
        EngineHost.Frames(3);
        Say("Level loaded, ball at " + Player().transform.localPosition);
    }

    public static void Main()
    {
        Say("Data folder: " + Application.persistentDataPath);
        Scenes.Register();
        EngineHost.LoadLevel("MainMenu");
        EngineHost.RunUntil(() => Find("MapLoadingStatusText").GetComponent<GUIText>().text == "Now you can play");
        Say("Map cache: " + Find("MapLoadingStatusText").GetComponent<GUIText>().text);

        PlaySlot1("NewGameButton");

        Press("Button_Up");
        Press("Button_Right");
        Press("Button_Down");
        Press("Button_Down");

        Hold("SaveButton");
        EngineHost.RunUntil(() => Find("LoadingStatusText").GetComponent<GUIText>().text == "Save complete.");
        Say(Find("_PlayTimeGUIText").GetComponent<GUIText>().text);

        Say("Escape");
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.RunUntil(() => Application.loadedLevelName == "MainMenu");
        EngineHost.Frames(2);
        Say("Slot 1 shows: " + Find("SlotText1").GetComponent<TextMesh>().text);

        PlaySlot1("ContinueButton");
        Say("Session over");
    }
}
