/*
 * Builds each scene in code. Register maps four level names to the three builder methods below,
 * and EngineHost calls a builder when that level loads. MainMenu wires the title menu holder to
 * its folders, buttons and four slot boxes, and gives the map loader sixteen maps made by Map.
 * Level builds the data holder, a block prefab, the player ball with its on-screen controls, a
 * following camera and a loader pointed at Level1Data. Fields are all set before any script's
 * Awake runs, because EngineHost.LoadLevel runs the builder inside EngineHost.Build. CentreOf
 * turns a picture's placement into the screen point that Program presses.
 */
using UnityEngine;

/// <summary>
/// The game's scenes built in code, as the engine's scene files would hold them. Art is blank.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        EngineHost.RegisterLevel("MainMenu", MainMenu);
        // Level1 and RGPPlayerEngineScene share one builder, so loading either name gives the same
        // scene.
        EngineHost.RegisterLevel("Level1", Level);
        EngineHost.RegisterLevel("RGPPlayerEngineScene", Level);
        EngineHost.RegisterLevel("Level1Data", LevelData);
    }

    public static Texture2D Blank() => new Texture2D(4, 4, TextureFormat.RGB24, false);

    static GameObject Child(string name, GameObject parent, float x, float y = 0, float z = 0)
    {
        var child = new GameObject(name);
        // A null parent leaves the object at top level. The parent is set before localPosition, so
        // x, y and z are offsets from the parent.
        child.transform.parent = parent?.transform;
        child.transform.localPosition = new Vector3(x, y, z);
        return child;
    }

    /// <summary>A screen-space picture at a fraction of the screen, its inset in pixels.</summary>
    static GUITexture Picture(string name, float x, float y, Rect inset)
    {
        // The picture has no parent, so its position is the raw screen fraction that HitTest and
        // CentreOf multiply by the screen size.
        var picture = Child(name, null, x, y).AddComponent<GUITexture>();
        picture.pixelInset = inset;
        picture.texture = Blank();
        return picture;
    }

    /// <summary>
    /// The text sits at the origin; code reaches it only by its name, as Program does with
    /// _PlayTimeGUIText.
    /// </summary>
    static GUIText Text(string name) => new GameObject(name).AddComponent<GUIText>();

    static void Button(string name, GameObject panel, GameObject target, string message)
    {
        // The button only stores the target object and the message name; what a touch does is left
        // to MenuItemButtonScript.
        var button = Child(name, panel, 0).AddComponent<MenuItemButtonScript>();
        button.TargetObject = target;
        button.NeedSessage = message;
    }

    /// <summary>The middle of a picture's inset on the screen: where a finger presses it.</summary>
    public static Vector3 CentreOf(GUITexture picture)
    {
        Rect inset = picture.pixelInset;
        // This is the middle of the same box that GUITexture.HitTest tests. For example, Button_Up
        // at (0, 0) with inset (148, 264, 128, 128) on a 1024 by 768 screen gives (212, 328), and
        // SaveButton at (0, 1) gives (25.6 + 51.2, 768 - 230.4 + 102.4) = (76.8, 640).
        return new Vector3(picture.transform.position.x * Screen.width + inset.x + inset.width / 2, picture.transform.position.y * Screen.height + inset.y + inset.height / 2, 0);
    }

    /// <summary>
    /// Bundled map N: walls (red) round the edge and across row 8 + N but for a gap at x 1 and 2,
    /// open cells (black) elsewhere, the goal (green) in the far corner. The ball starts on (1, 1).
    /// </summary>
    public static Texture2D Map(int n)
    {
        // 32 by 32 matches the grid that LoadPictureMapScript reads.
        var map = new Texture2D(32, 32, TextureFormat.RGB24, false);
        var wall = new Color(1, 0, 0);
        for (int i = 0; i < 32; i++)
        {
            map.SetPixel(i, 0, wall);
            map.SetPixel(i, 31, wall);
            map.SetPixel(0, i, wall);
            map.SetPixel(31, i, wall);
            // Skipping i up to 2 leaves x 1 and 2 open. x 0 of this row is still a wall through
            // the edge line above. For example, map 0 walls row 8, and map 15 walls row 23.
            if (i > 2) map.SetPixel(i, 8 + n, wall);
        }
        // Green has no red, so the goal does not pass the red-over-10 wall test.
        map.SetPixel(30, 30, Color.green);
        return map;
    }

    public static void MainMenu()
    {
        var holder = new GameObject("_MenuHolder_");
        var menu = holder.AddComponent<TitleMenuScript>();
        menu.MenuFolder_MainMenu = Child("MainMenuFolder", holder, 0.6f);
        // The other folders start 100 units along x from the main-menu folder.
        menu.MenuFolder_NewGame = Child("NewGameFolder", holder, 100.6f);
        menu.MenuFolder_Continue = Child("ContinueFolder", holder, 100.6f);
        menu.MenuFolder_About = Child("AboutFolder", holder, 100.6f);
        menu.SlotsFolder = Child("SlotsFolder", holder, 100);
        menu.SlotOverWriteFolder = Child("SlotOverWriteFolder", holder, 100);
        menu.LoadingBox = Child("LoadingFolder", holder, 100.6f);
        Button("NewGameButton", menu.MenuFolder_MainMenu, holder, "SwitchTo_Folder_NewGame");
        Button("ContinueButton", menu.MenuFolder_MainMenu, holder, "SwitchTo_Folder_Continue");
        Button("AboutButton", menu.MenuFolder_MainMenu, holder, "SwitchTo_Folder_About");
        Button("NewGameBackButton", menu.MenuFolder_NewGame, holder, "SwitchTo_Folder_MainMenu");
        Button("ContinueBackButton", menu.MenuFolder_Continue, holder, "SwitchTo_Folder_MainMenu");
        Button("AboutBackButton", menu.MenuFolder_About, holder, "SwitchTo_Folder_MainMenu");
        Button("OverWriteYesButton", menu.SlotOverWriteFolder, holder, "BeginNewGame");
        Button("OverWriteNoButton", menu.SlotOverWriteFolder, holder, "SwitchTo_Folder_NewGame");
        for (int n = 1; n <= 4; n++)
        {
            // The four boxes sit at x -1.5, -0.5, 0.5 and 1.5. SlotBox1 and SlotText1 are the
            // names Program finds.
            var box = Child("SlotBox" + n, menu.SlotsFolder, n - 2.5f);
            box.AddComponent<Renderer>();
            var slot = box.AddComponent<SlotBoxScript>();
            slot.MenuHolder = holder;
            slot.SlotNum = n;
            slot.SlotText = Child("SlotText" + n, box, 0, -0.5f).AddComponent<TextMesh>();
        }
        var about = Child("AboutText", menu.MenuFolder_About, 0);
        about.AddComponent<TextMesh>();
        about.AddComponent<SetAboutTextScript>();
        var banner = Child("BottomBanner", holder, 0, -1.53f);
        banner.AddComponent<BottomBannerAppear>();
        Button("BannerButton", banner, holder, "SwitchTo_BannerWebSite");

        var loader = new GameObject("_MapPicLoader_").AddComponent<LoadMapPicFromServerScript>();
        loader.LoadingBox = Picture("MapLoadingBox", 0.5f, 0.5f, new Rect(-64, -128, 128, 128));
        loader.LoadingArrow = Picture("MapLoadingArrow", 0.5f, 0.5f, new Rect(-32, -55, 64, 64));
        loader.LoadingStatusText = Text("MapLoadingStatusText");
        var streamHost = new GameObject("StreamHost");
        streamHost.AddComponent<SeparateStreamLoadAndSave>();
        // As a prefab, the stream host is out of the running scene, so it gets no updates until
        // the loader instantiates it.
        loader.StreamHostPrefab = EngineHost.MakePrefab(streamHost);
        loader.OffLineMaps = new Texture2D[16];
        // Index n holds the map whose wall row is 8 + n.
        for (int n = 0; n < 16; n++) loader.OffLineMaps[n] = Map(n);
    }

    public static void Level()
    {
        var holder = new GameObject("_DataHolder_");
        var data = holder.AddComponent<LoadPictureMapScript>();
        holder.AddComponent<LoadedDataManagerScript>();
        var block = new GameObject("Block");
        // Instantiate copies this zero scale to every block clone.
        block.transform.localScale = new Vector3(0, 0, 0);
        block.AddComponent<BlockApearScript>();
        // Taken out of the scene, the block itself is neither found nor updated and never builds
        // into the map.
        data.BlockPrefab = EngineHost.MakePrefab(block);
        // LoadPictureMapScript keeps this position at Start and puts the message back there on
        // each map load.
        data.ExitMessage = Child("ExitMessage", null, 0, -10);

        // The ball and the blocks (local x, 0, y) share this holder, so the ball's local x and z
        // are map cell coordinates. Here it starts on cell (1, 1), the cell that a new game
        // returns it to.
        var ball = Child("PlayerBall", holder, 1, 0, 1);
        var player = ball.AddComponent<PlayerMoveScript>();
        data.PlayerMoveDATA = player;
        player.DataHolder = holder;
        player.LoadPictureMapDATA = data;
        player.Button_Up = Picture("Button_Up", 0, 0, new Rect(148, 264, 128, 128));
        player.Button_Down = Picture("Button_Down", 0, 0, new Rect(148, 8, 128, 128));
        player.Button_Left = Picture("Button_Left", 0, 0, new Rect(20, 136, 128, 128));
        player.Button_Right = Picture("Button_Right", 0, 0, new Rect(276, 136, 128, 128));
        player.SaveButton = Picture("SaveButton", 0, 1, new Rect(25.6f, -230.4f, 102.4f, 204.8f));
        player.GyroscopeEnabledButton = Picture("GyroscopeButton", 1, 1, new Rect(-128, -128, 102.4f, 102.4f));
        // The cast holds because Picture always sets a Texture2D. The button's starting picture
        // becomes the off texture, and a separate blank texture is the on texture.
        player.GyroscopeOFF = (Texture2D)player.GyroscopeEnabledButton.texture;
        player.GyroscopeON = Blank();
        player.LevelDoneMessage = Picture("LevelDoneMessage", 0.5f, 0.5f, new Rect(-256, -32, 512, 64));
        player.LoadingBox = Picture("LoadingBox", 0.5f, 0.5f, new Rect(-64, -128, 128, 128));
        player.LoadingArrow = Picture("LoadingArrow", 0.5f, 0.5f, new Rect(-32, -55, 64, 64));
        player.LoadingStatusText = Text("LoadingStatusText");
        Text("_PlayTimeGUIText");

        var camera = Child("PlayerCamera", null, 1, 10, -5);
        // The tag lets GameObject.FindGameObjectWithTag("MainCamera") find this camera.
        camera.tag = "MainCamera";
        player.PlayerCamera = camera.AddComponent<Camera>();
        camera.AddComponent<CameraSmoothFollowScript>().PlayerObject = ball;
        // Level1Data is built by LevelData below.
        new GameObject("_DataLoader_").AddComponent<LoadDataSceneScript>().DataSceneName = "Level1Data";
    }

    public static void LevelData()
    {
        new GameObject("MapData").AddComponent<DataTypeScript>().DataType = "Map";
        new GameObject("PlayerData").AddComponent<DataTypeScript>().DataType = "Player";
    }
}
