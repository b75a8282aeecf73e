using Boo.Lang.Runtime;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Caches level map pictures under persistentDataPath at start, either from bundled textures
/// (offline) or by walking the server index and spawning one downloader per picture.
/// </summary>
[Serializable]
public class LoadMapPicFromServerScript : MonoBehaviour
{
    public Texture2D CurrentMapPic;

    private string DataFileUrl = "http://maps.example/aspheron/mappics/gen2/AspheronDataFile.bin";
    private string CurrentMapPicUrl = "<noURL>";

    private string DataFileText;

    //Sitemap constants
    private int TotalLevelScenes = -123;
    /// <summary>
    /// -123 marks "not yet read from the index". Real counters start at 1 and the walk only begins
    /// after a total of at least 1 has been parsed.
    /// </summary>
    private int cLevelScene = -123;

    private int TotalLevelXsides = -123;
    private int cLevelXside = -123;
    private string cSideName = "default";

    private int TotalLevelXsideYmaps = -123;
    private int cLevelXsideYmap = -123;

    public GameObject StreamHostPrefab;

    /// <summary>
    /// Starts at 1 so the loading animation runs from the first frame. Each spawned downloader adds
    /// one and each finished phase subtracts one; the indicator animates while the count is above
    /// zero.
    /// </summary>
    public int PrefabCreated = 1;

    //gui
    public GUITexture LoadingBox;
    public GUITexture LoadingArrow;
    public GUIText LoadingStatusText;

    public bool NeedHideLoding;
    //Util
    private int HowManyPlayLevelsAvailable;
    public bool WasLoadError;
    public bool isOfflineMode = true;

    public Texture2D[] OffLineMaps;

    public virtual void Update()
    {
        if (this.PrefabCreated > 0)
        {
            float num = 0.5f;
            Color color = this.LoadingBox.color;
            float expression;
            color.a = expression = num;
            this.LoadingBox.color = color;
            // Alpha fades with how far the arrow has fallen below -100. At y=-100 the alpha is
            // 0.5; at y=-55 it is 0.5+0.5*(-45)/45 = 0.
            float num2 = 0.5f + 0.5f * (float)(-(double)(this.LoadingArrow.pixelInset.y + 100f)) / 45f;
            Color color2 = this.LoadingArrow.color;
            float expression2;
            color2.a = expression2 = num2;
            this.LoadingArrow.color = color2;
            float y = this.LoadingArrow.pixelInset.y;
            // The fall speed also depends on y. At y=-55 it is (50+45*45/85)*dt, about 73.8 px/s,
            // and at y=-100 it is 50 px/s.
            float y2 = (50f - 45f * (float)(-(double)(this.LoadingArrow.pixelInset.y + 100f)) / 85f) * Time.deltaTime;
            Rect pixelInset = this.LoadingArrow.pixelInset;
            float expression3;
            pixelInset.y = expression3 = y - y2;
            this.LoadingArrow.pixelInset = pixelInset;
            // When the arrow reaches -100 it jumps back to -55, so it keeps looping between those
            // heights.
            if (!((double)this.LoadingArrow.pixelInset.y > -100.0))
            {
                int num3 = -55;
                Rect pixelInset2 = this.LoadingArrow.pixelInset;
                float expression4;
                pixelInset2.y = expression4 = (float)num3;
                this.LoadingArrow.pixelInset = pixelInset2;
            }
        }
        else
        {
            // The hide runs once, when the count first drops to zero. The flag is cleared so the
            // fade and the text timer are not restarted every frame.
            if (this.NeedHideLoding)
            {
                this.NeedHideLoding = false;
                int num = 0;
                Color color3 = this.LoadingBox.color;
                float expression5;
                color3.a = expression5 = (float)num;
                this.LoadingBox.color = color3;
                int num2 = 0;
                Color color4 = this.LoadingArrow.color;
                float expression6;
                color4.a = expression6 = (float)num2;
                this.LoadingArrow.color = color4;
                this.StartCoroutine_Auto(this.ClearTextAfterFewSeconds());
            }
        }
    }

    public virtual IEnumerator ClearTextAfterFewSeconds()
    {
        // On error the error message stays for one second, then both kinds of message are cleared.
        if (!this.WasLoadError)
        {
            this.LoadingStatusText.text = "Now you can play";
        }
        yield return new WaitForSeconds((float)1);
        this.LoadingStatusText.text = string.Empty;
    }

    public virtual void Start()
    {
        if (!this.isOfflineMode)
        {
            this.StartCoroutine_Auto(this.LoadDataFile());
        }

        bool flag = true;
        // Only one of the two paths runs, so the count is decremented once for the start phase.
        if (this.isOfflineMode == flag)
        {
            this.SaveOffLineMapsToDisk();
        }
    }

    public virtual void SaveOffLineMapsToDisk()
    {

        this.LoadingStatusText.text = "...Caching levels";
        // Writes exactly 16 pictures, so OffLineMaps must hold at least 16 entries. All of them
        // are filed under level1/default with map numbers 0..15.
        for (int i = 0; i < 16; i++)
        {
            byte[] bytes = this.OffLineMaps[i].EncodeToPNG();

            // The file name matches the pattern SaveMapPic uses,
            // gen2_<level>_<side><num>_MapPic.bin. For i=3 that is
            // gen2_level1_default3_MapPic.bin.
            string path = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), "gen2_"), "level1"), "_"), "default"), i), "_MapPic.bin");

            SaveLoad.SaveFile(path, bytes);
            this.LoadingStatusText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Level ", i + 1), "/16 done");


        }
        this.PrefabCreated--;
        this.NeedHideLoding = true;
    }

    /// <summary>
    /// Returns the text between the first infoTagBegin and the next infoTagEnd. Returns empty if
    /// the begin tag, or the end tag after it, is absent.
    /// </summary>
    public virtual string Decode(string DataString, string infoTagBegin, string infoTagEnd)
    {
        string text = string.Empty;
        int num = 0;
        int num2 = 0;
        num = DataString.IndexOf(infoTagBegin);
        string result;
        if (num == -1)
        {
            result = string.Empty;
        }
        else
        {
            num += infoTagBegin.Length;
            num2 = DataString.IndexOf(infoTagEnd, num);
            text = num2 == -1 ? string.Empty : DataString.Substring(num, num2 - num);
            result = text;
        }
        return result;
    }

    public virtual IEnumerator LoadDataFile()
    {
        Debug.Log("Try Load DataFile ::");
        this.LoadingStatusText.text = "...Checking updates";
        WWW streamDataFile = new WWW(this.DataFileUrl);
        yield return streamDataFile;
        // Files of 10 bytes or fewer count as failed, so a near-empty response does not get parsed
        // as an index.
        if (streamDataFile.error == null && streamDataFile.size > 10)
        {
            this.DataFileText = streamDataFile.text;
            Debug.Log("Load DataFile done.");
            this.LoadingStatusText.text = "...Looking for available sectors";
            this.TryLoadAllMaps();
        }
        else
        {
            this.WasLoadError = true;
            Debug.Log("Load DataFile fail.");
            this.LoadingStatusText.text = "Can't load Asphaeron DataFile. Please check your Internet connection and try again later";
            this.PrefabCreated--;
            this.NeedHideLoding = true;
        }
        yield break;
    }

    public virtual void TryLoadAllMaps()
    {
        Debug.Log("Try Load All Maps ::");
        string text = this.Decode(this.DataFileText, "<AspheronDataFile>", "<AspheronDataFileOK>");
        Debug.Log(RuntimeServices.op_Addition("BeginTitleText :: ", text));
        // Both marker values must match exactly, so a truncated or replaced file is reported as
        // broken rather than half-walked.
        if (text == "ALTernative")
        {
            string text2 = this.Decode(this.DataFileText, "<AspheronDataFileEnd>", "<AspheronDataFileEndOK>");
            Debug.Log(RuntimeServices.op_Addition("EndTitleText :: ", text2));
            if (text2 == "BraveNix")
            {
                this.TotalLevelScenes = UnityBuiltins.parseInt(this.Decode(this.DataFileText, "<a_TotalLevelScenes>", "<z_TotalLevelScenes>"));
                Debug.Log(RuntimeServices.op_Addition("TotalLevelScenes :: ", this.TotalLevelScenes));
                // Zero or an unparsable count is reported as a broken file.
                if (this.TotalLevelScenes >= 1)
                {
                    this.cLevelScene = 1;
                    this.OperateCurrentScene();
                }
                else
                {
                    this.WasLoadError = true;
                    Debug.Log("Data File Is Broken!!!");
                    this.LoadingStatusText.text = "Can't load Asphaeron DataFile. Please check your Internet connection and try again later";
                    this.PrefabCreated--;
                    this.NeedHideLoding = true;
                }
            }
            else
            {
                this.WasLoadError = true;
                Debug.Log("Data File Is Broken!!!");
                this.LoadingStatusText.text = "Can't load Asphaeron DataFile. Please check your Internet connection and try again later";
                this.PrefabCreated--;
                this.NeedHideLoding = true;
            }
        }
        else
        {

            this.WasLoadError = true;
            Debug.Log("Data File Is Broken!!!");
            this.LoadingStatusText.text = "Can't load Asphaeron DataFile. Please check your Internet connection and try again later";
            this.PrefabCreated--;
            this.NeedHideLoding = true;
        }
    }

    /// <summary>
    /// The walk is recursive. Scene, side and map each advance through GetNext* and re-enter their
    /// Operate method, and the scene level ends the whole walk.
    /// </summary>
    public virtual void OperateCurrentScene()
    {
        Debug.Log(RuntimeServices.op_Addition("Operate Scene :: ", this.cLevelScene));
        if (this.cLevelScene <= this.TotalLevelScenes)
        {
            this.TotalLevelXsides = UnityBuiltins.parseInt(this.Decode(this.DataFileText, RuntimeServices.op_Addition(RuntimeServices.op_Addition("<a_TotalLevel", this.cLevelScene), "sides>"), RuntimeServices.op_Addition(RuntimeServices.op_Addition("<z_TotalLevel", this.cLevelScene), "sides>")));
            // A scene with fewer than one side is skipped.
            if (this.TotalLevelXsides >= 1)
            {
                this.cLevelXside = 1;
                this.OperateCurrentSide();
            }
            else
            {
                this.GetNextLevel();
            }
        }
        else
        {
            Debug.Log(" -=-=-=-=-=-=-=-=-=-=-=-=-=- All Scenes Operated -=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-");
            this.PrefabCreated--;
            this.NeedHideLoding = true;
        }
    }

    public virtual void OperateCurrentSide()
    {
        if (this.cLevelXside <= this.TotalLevelXsides)
        {
            // Side numbers 1 to 4 map to names. A fifth side would keep the previous name and
            // build paths with it.
            if (this.cLevelXside == 1)
            {
                this.cSideName = "default";
            }
            if (this.cLevelXside == 2)
            {
                this.cSideName = "front";
            }
            if (this.cLevelXside == 3)
            {
                this.cSideName = "left";
            }
            if (this.cLevelXside == 4)
            {
                this.cSideName = "right";
            }
            Debug.Log(RuntimeServices.op_Addition("cSideName :: ", this.cSideName));
            this.TotalLevelXsideYmaps = UnityBuiltins.parseInt(this.Decode(this.DataFileText, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("<a_TotalLevel", this.cLevelScene), "side"), this.cLevelXside), "maps>"), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("<z_TotalLevel", this.cLevelScene), "side"), this.cLevelXside), "maps>")));
            // A side with no maps is skipped as well.
            if (this.TotalLevelXsideYmaps >= 1)
            {
                this.cLevelXsideYmap = 1;
                this.OperateCurrentMapPic();
            }
            else
            {
                this.GetNextSide();
            }
        }
        else
        {
            Debug.Log("All Sides Operated");
            this.GetNextLevel();
        }
    }

    public virtual void OperateCurrentMapPic()
    {
        if (this.cLevelXsideYmap <= this.TotalLevelXsideYmaps)
        {
            // Example: level 2, side front, map 3 gives
            // .../gen2/level2/front/gen2_level2_front3_web.png.
            this.CurrentMapPicUrl = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("http://maps.example/aspheron/mappics/gen2/level", this.cLevelScene), "/"), this.cSideName), "/gen2_level"), this.cLevelScene), "_"), this.cSideName), string.Empty), this.cLevelXsideYmap), "_web.png");
            Debug.Log(RuntimeServices.op_Addition("CurrentMapPicUrl :: ", this.CurrentMapPicUrl));
            this.HowManyPlayLevelsAvailable++;
            this.LoadingStatusText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("...Available ", this.HowManyPlayLevelsAvailable), " levels. Loading");
            // The coroutine advances to the next map itself, so this call ends the current step of
            // the walk.
            this.StartCoroutine_Auto(this.LoadAndAutoSaveMapPicToCache(this.CurrentMapPicUrl, RuntimeServices.op_Addition("level", this.cLevelScene), this.cSideName, this.cLevelXsideYmap));
        }
        else
        {
            Debug.Log("All Maps Operated");
            this.GetNextSide();
        }
    }

    public virtual void GetNextMapPic()
    {
        Debug.Log("Get Next Pic");
        this.cLevelXsideYmap++;
        this.OperateCurrentMapPic();
    }

    public virtual void GetNextSide()
    {
        Debug.Log("Get Next Side");
        this.cLevelXside++;
        this.OperateCurrentSide();
    }

    public virtual void GetNextLevel()
    {
        Debug.Log("Get Next Level");
        this.cLevelScene++;
        this.OperateCurrentScene();
    }

    /// <summary>
    /// Spawns one downloader per picture, passes it the URL, level, side and map number, and counts
    /// it before starting so the indicator cannot hide early.
    /// </summary>
    public virtual IEnumerator LoadAndAutoSaveMapPicToCache(object LoadUrl, object LevelNameA, string Player_LevelBoxSideA, int Player_BoxSideNumA)
    {
        GameObject AnotherStreamHost = (GameObject)UnityEngine.Object.Instantiate(this.StreamHostPrefab, this.transform.position, this.transform.rotation);
        SeparateStreamLoadAndSave urlLoader = (SeparateStreamLoadAndSave)AnotherStreamHost.GetComponent(typeof(SeparateStreamLoadAndSave));
        object url = LoadUrl;
        if (!(url is string))
        {
            // The URL and level name arrive as object and are coerced to string before being
            // assigned.
            url = RuntimeServices.Coerce(url, typeof(string));
        }
        urlLoader.CurrentMapPicUrl = (string)url;
        SeparateStreamLoadAndSave levelLoader = (SeparateStreamLoadAndSave)AnotherStreamHost.GetComponent(typeof(SeparateStreamLoadAndSave));
        object levelName = LevelNameA;
        if (!(levelName is string))
        {
            levelName = RuntimeServices.Coerce(levelName, typeof(string));
        }
        levelLoader.LevelName = (string)levelName;
        ((SeparateStreamLoadAndSave)AnotherStreamHost.GetComponent(typeof(SeparateStreamLoadAndSave))).LevelBoxSide = Player_LevelBoxSideA;
        ((SeparateStreamLoadAndSave)AnotherStreamHost.GetComponent(typeof(SeparateStreamLoadAndSave))).MapNum = Player_BoxSideNumA;
        this.PrefabCreated++;
        AnotherStreamHost.SendMessage("StartAStream", SendMessageOptions.DontRequireReceiver);
        // The 0.01 s wait spreads the spawns over frames instead of recursing through every map in
        // one frame.
        yield return new WaitForSeconds(0.01f);
        this.GetNextMapPic();
        yield break;
    }

    /// <summary>
    /// Called back with a loaded texture to write it as PNG. The walk's own coroutine advances the
    /// map counter, so this does not.
    /// </summary>
    public virtual void SaveMapPic(object LevelName, string Player_LevelBoxSide, int Player_BoxSideNum, Texture2D MapPictexture)
    {
        Debug.Log("--Try to save MAP PIC TO CACHE-- ");
        byte[] bytes = MapPictexture.EncodeToPNG();
        string path = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), "gen2_"), LevelName), "_"), Player_LevelBoxSide), string.Empty), Player_BoxSideNum), "_MapPic.bin");
        SaveLoad.SaveFile(path, bytes);
        Debug.Log(RuntimeServices.op_Addition("--MAP PIC SAVED TO CACHE-- :", path));
    }

    public virtual void Main()
    {
    }
}
