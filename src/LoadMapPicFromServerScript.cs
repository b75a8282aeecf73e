/*
 * Fills the local map-picture cache, either by encoding 16 bundled textures to PNG files or,
 * online, by fetching a tagged data file, walking its scene, side and map counts, and spawning a
 * stream-host object for each map to download and save its picture. The walk is a chain of calls
 * over the shared counters cLevelScene, cLevelXside and cLevelXsideYmap: each OperateCurrent*
 * method reads a count with Decode and then either starts the next inner level or calls GetNext*
 * on the outer one. Map steps are spaced out by a coroutine that spawns a host, waits briefly,
 * then advances. PrefabCreated counts pending work; Update animates the loading arrow while it is
 * positive and hides the UI once it is not.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LoadMapPicFromServerScript : MonoBehaviour
{
    public Texture2D CurrentMapPic;

    /// <summary>
    /// Fetched once in LoadDataFile; the reply must be over 10 bytes to be parsed.
    /// </summary>
    private string DataFileUrl = "http://maps.example/aspheron/mappics/gen2/AspheronDataFile.bin";
    private string CurrentMapPicUrl = "<noURL>";

    /// <summary>
    /// Raw data-file text, set by LoadDataFile and searched by every Decode call in the walk.
    /// </summary>
    private string DataFileText;

    //Sitemap constants
    private int TotalLevelScenes = -123;
    /// <summary>
    /// 1-based current scene; the walk stops when it exceeds TotalLevelScenes.
    /// </summary>
    private int cLevelScene = -123;

    private int TotalLevelXsides = -123;
    /// <summary>
    /// 1-based side within the current scene; sides 1 to 4 map to default, front, left and right,
    /// and a higher number keeps the previous side's name.
    /// </summary>
    private int cLevelXside = -123;
    private string cSideName = "default";

    private int TotalLevelXsideYmaps = -123;
    /// <summary>
    /// 1-based map within the current side; it is also the number used in both the download URL and
    /// the cache file name.
    /// </summary>
    private int cLevelXsideYmap = -123;

    public GameObject StreamHostPrefab;

    /// <summary>
    /// Pending-work count that starts at 1 for the load path itself; that path subtracts one when
    /// it finishes or fails, and each spawned stream host adds one.
    /// </summary>
    public int PrefabCreated = 1;

    //gui
    public GUITexture LoadingBox;
    public GUITexture LoadingArrow;
    public GUIText LoadingStatusText;

    /// <summary>
    /// Set together with the final decrement so that Update hides the loading UI only once, on the
    /// first frame the count is not positive.
    /// </summary>
    public bool NeedHideLoding;
    //Util
    private int HowManyPlayLevelsAvailable;
    public bool WasLoadError;
    public bool isOfflineMode = true;

    /// <summary>
    /// SaveOffLineMapsToDisk reads indices 0 to 15, so at least 16 entries are needed.
    /// </summary>
    public Texture2D[] OffLineMaps;

    public virtual void Update()
    {
        // The arrow's pixelInset.y runs from -55 down to -100, then jumps back to -55. At y = -55,
        // alpha is 0.5 + 0.5 * -45 / 45 = 0 and the drop speed is 50 + 45 * 45 / 85 ≈ 73.8 px/s;
        // at y = -100, alpha is 0.5 and the speed is 50 px/s, so the arrow fades in while slowing.
        if (this.PrefabCreated > 0)
        {
            Color boxColor = this.LoadingBox.color;
            boxColor.a = 0.5f;
            this.LoadingBox.color = boxColor;
            Color arrowColor = this.LoadingArrow.color;
            arrowColor.a = 0.5f + 0.5f * -(this.LoadingArrow.pixelInset.y + 100f) / 45f;
            this.LoadingArrow.color = arrowColor;
            Rect arrowInset = this.LoadingArrow.pixelInset;
            arrowInset.y -= (50f - 45f * -(this.LoadingArrow.pixelInset.y + 100f) / 85f) * Time.deltaTime;
            this.LoadingArrow.pixelInset = arrowInset;
            // Resets once the arrow reaches or passes -100, which keeps y inside the -55 to -100
            // range the alpha and speed formulas are built on.
            if (!(this.LoadingArrow.pixelInset.y > -100f))
            {
                arrowInset = this.LoadingArrow.pixelInset;
                arrowInset.y = -55;
                this.LoadingArrow.pixelInset = arrowInset;
            }
        }
        else
        {
            if (this.NeedHideLoding)
            {
                // Cleared first so the fade-out and the text coroutine start only once.
                this.NeedHideLoding = false;
                Color boxColor = this.LoadingBox.color;
                boxColor.a = 0;
                this.LoadingBox.color = boxColor;
                Color arrowColor = this.LoadingArrow.color;
                arrowColor.a = 0;
                this.LoadingArrow.color = arrowColor;
                this.StartCoroutine(this.ClearTextAfterFewSeconds());
            }
        }
    }

    public virtual IEnumerator ClearTextAfterFewSeconds()
    {
        // On error, the failure message set earlier stays visible for the second before it is
        // cleared.
        if (!this.WasLoadError)
        {
            this.LoadingStatusText.text = "Now you can play";
        }
        yield return new WaitForSeconds(1);
        this.LoadingStatusText.text = string.Empty;
    }

    public virtual void Start()
    {
        // The two branches are exclusive; each path ends by decrementing PrefabCreated once.
        if (!this.isOfflineMode)
        {
            this.StartCoroutine(this.LoadDataFile());
        }

        if (this.isOfflineMode)
        {
            this.SaveOffLineMapsToDisk();
        }
    }

    public virtual void SaveOffLineMapsToDisk()
    {

        this.LoadingStatusText.text = "...Caching levels";
        for (int i = 0; i < 16; i++)
        {
            byte[] bytes = this.OffLineMaps[i].EncodeToPNG();

            // Names follow SaveMapPic's scheme with level1 and side default; for i = 3 the file is
            // gen2_level1_default3_MapPic.bin, numbered from 0 here while the online walk numbers
            // maps from 1.
            string path = Application.persistentDataPath + "/" + "gen2_" + "level1" + "_" + "default" + i + "_MapPic.bin";

            SaveLoad.SaveFile(path, bytes);
            this.LoadingStatusText.text = "Level " + (i + 1) + "/16 done";


        }
        // Balances the starting count of 1; no hosts are spawned offline, so the next Update hides
        // the UI.
        this.PrefabCreated--;
        this.NeedHideLoding = true;
    }

    /// <summary>
    /// Returns the text between the first infoTagBegin and the next infoTagEnd. Returns empty if
    /// the begin tag, or the end tag after it, is absent.
    /// </summary>
    public virtual string Decode(string DataString, string infoTagBegin, string infoTagEnd)
    {
        int begin = DataString.IndexOf(infoTagBegin);
        string result;
        if (begin == -1)
        {
            result = string.Empty;
        }
        else
        {
            // Example: for "<x>abc<y>" with tags "<x>" and "<y>", begin becomes 3, end is 6 and
            // the result is "abc". The end tag is searched only after the begin tag, so an earlier
            // end tag is ignored.
            begin += infoTagBegin.Length;
            int end = DataString.IndexOf(infoTagEnd, begin);
            result = end == -1 ? string.Empty : DataString.Substring(begin, end - begin);
        }
        return result;
    }

    public virtual IEnumerator LoadDataFile()
    {
        Debug.Log("Try Load DataFile ::");
        this.LoadingStatusText.text = "...Checking updates";
        WWW streamDataFile = new WWW(this.DataFileUrl);
        yield return streamDataFile;
        // A download with no error but a body of 10 bytes or fewer is also treated as a failure.
        if (streamDataFile.error == null && streamDataFile.size > 10)
        {
            this.DataFileText = streamDataFile.text;
            Debug.Log("Load DataFile done.");
            this.LoadingStatusText.text = "...Looking for available sectors";
            this.TryLoadAllMaps();
        }
        else
        {
            // The failure path decrements the count just as the end of a successful walk does, so
            // the UI still hides while the error text stays.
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
        // Both marker pairs must hold exactly the expected text before any count is read; any
        // mismatch takes the broken-file path.
        string beginTitleText = this.Decode(this.DataFileText, "<AspheronDataFile>", "<AspheronDataFileOK>");
        Debug.Log("BeginTitleText :: " + beginTitleText);
        if (beginTitleText == "ALTernative")
        {
            string endTitleText = this.Decode(this.DataFileText, "<AspheronDataFileEnd>", "<AspheronDataFileEndOK>");
            Debug.Log("EndTitleText :: " + endTitleText);
            if (endTitleText == "BraveNix")
            {
                this.TotalLevelScenes = UnityBuiltins.parseInt(this.Decode(this.DataFileText, "<a_TotalLevelScenes>", "<z_TotalLevelScenes>"));
                Debug.Log("TotalLevelScenes :: " + this.TotalLevelScenes);
                // Zero or an unparsable count is reported as a broken file.
                if (this.TotalLevelScenes >= 1)
                {
                    // Counters are 1-based to match the numbers embedded in the tag names.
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

    public virtual void OperateCurrentScene()
    {
        Debug.Log("Operate Scene :: " + this.cLevelScene);
        if (this.cLevelScene <= this.TotalLevelScenes)
        {
            // Tag names embed the scene number; for example, scene 2 is read between
            // <a_TotalLevel2sides> and <z_TotalLevel2sides>.
            this.TotalLevelXsides = UnityBuiltins.parseInt(this.Decode(this.DataFileText, "<a_TotalLevel" + this.cLevelScene + "sides>", "<z_TotalLevel" + this.cLevelScene + "sides>"));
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
            // Reached only when the scene counter passes the total, which ends the walk; this
            // decrement balances the starting count of 1.
            Debug.Log(" -=-=-=-=-=-=-=-=-=-=-=-=-=- All Scenes Operated -=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-");
            this.PrefabCreated--;
            this.NeedHideLoding = true;
        }
    }

    public virtual void OperateCurrentSide()
    {
        if (this.cLevelXside <= this.TotalLevelXsides)
        {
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
            Debug.Log("cSideName :: " + this.cSideName);
            // For example, scene 2, side 3 is read between <a_TotalLevel2side3maps> and
            // <z_TotalLevel2side3maps>.
            this.TotalLevelXsideYmaps = UnityBuiltins.parseInt(this.Decode(this.DataFileText, "<a_TotalLevel" + this.cLevelScene + "side" + this.cLevelXside + "maps>", "<z_TotalLevel" + this.cLevelScene + "side" + this.cLevelXside + "maps>"));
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
            // For scene 2, side front and map 3, the path ends in
            // level2/front/gen2_level2_front3_web.png.
            this.CurrentMapPicUrl = "http://maps.example/aspheron/mappics/gen2/level" + this.cLevelScene + "/" + this.cSideName + "/gen2_level" + this.cLevelScene + "_" + this.cSideName + this.cLevelXsideYmap + "_web.png";
            Debug.Log("CurrentMapPicUrl :: " + this.CurrentMapPicUrl);
            // Counts maps started across the whole walk, not per side.
            this.HowManyPlayLevelsAvailable++;
            this.LoadingStatusText.text = "...Available " + this.HowManyPlayLevelsAvailable + " levels. Loading";
            // The walk does not advance here; the coroutine calls GetNextMapPic after spawning the
            // host, so the next map step runs on a later frame.
            this.StartCoroutine(this.LoadAndAutoSaveMapPicToCache(this.CurrentMapPicUrl, "level" + this.cLevelScene, this.cSideName, this.cLevelXsideYmap));
        }
        else
        {
            Debug.Log("All Maps Operated");
            this.GetNextSide();
        }
    }

    /// <summary>
    /// Each GetNext* method bumps one counter and re-enters the matching OperateCurrent* method,
    /// which either handles the new value or climbs to the outer level.
    /// </summary>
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

    public virtual IEnumerator LoadAndAutoSaveMapPicToCache(string LoadUrl, string LevelNameA, string Player_LevelBoxSideA, int Player_BoxSideNumA)
    {
        // Each map gets its own host, spawned at this object's position and rotation.
        GameObject AnotherStreamHost = (GameObject)UnityEngine.Object.Instantiate(this.StreamHostPrefab, this.transform.position, this.transform.rotation);
        SeparateStreamLoadAndSave streamLoader = AnotherStreamHost.GetComponent<SeparateStreamLoadAndSave>();
        // Fields are set before StartAStream is sent so the host sees this map's URL and
        // cache-name parts.
        streamLoader.CurrentMapPicUrl = LoadUrl;
        streamLoader.LevelName = LevelNameA;
        streamLoader.LevelBoxSide = Player_LevelBoxSideA;
        streamLoader.MapNum = Player_BoxSideNumA;
        // Raised once per host; Update keeps the loading animation running while the count is
        // positive.
        this.PrefabCreated++;
        // DontRequireReceiver means no error is raised if no component handles StartAStream.
        AnotherStreamHost.SendMessage("StartAStream", SendMessageOptions.DontRequireReceiver);
        // The short wait spreads host spawning over frames instead of running the whole walk in
        // one call chain.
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
        // Same naming as the offline cache: LevelName "level2", side "front" and number 3 give
        // gen2_level2_front3_MapPic.bin.
        string path = Application.persistentDataPath + "/" + "gen2_" + LevelName + "_" + Player_LevelBoxSide + Player_BoxSideNum + "_MapPic.bin";
        SaveLoad.SaveFile(path, bytes);
        Debug.Log("--MAP PIC SAVED TO CACHE-- :" + path);
    }

    public virtual void Main()
    {
    }
}
