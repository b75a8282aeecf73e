using UnityEngine;

/// <summary>
/// The level's data holder on "_DataHolder_". Reads the chosen slot, loads the cached map picture of
/// the current box side, builds a block on each wall pixel and starts the player's game.
/// </summary>
public class LoadPictureMapScript : MonoBehaviour {

	public PlayerMoveScript PlayerMoveDATA;
	public GameObject BlockPrefab;
	public GameObject ExitMessage;
	public Texture2D MapPicture;
	/// <summary>
	/// One Array2D row per map row, so BlockGrid[y].subArray[x] holds the block on cell (x, y).
	/// </summary>
	public Array2D[] BlockGrid;

	public string CurrentLevelName;
	public string Player_Location;
	public string CurrentLevelBoxSide;
	public int CurrentBoxSideNum;
	public string Player_Name;
	public string Player_Skin;
	public int Player_Level;
	public float Player_Health;
	public float Player_MaxHealth;
	public float Player_Energy;
	public float Player_MaxEnergy;
	public float Player_Exp;
	public float Player_MaxExp;

	private Vector3 ExitMessageStartPos;
	private Vector3 PlayerStartPos;

	private string SlotKey () {
		return "Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_";
	}

	public void Start () {
		// A slot begun in the older menu holds only name and skin, so it starts on side default1
		// of Level1.
		CurrentLevelName = PlayerPrefs.GetString(SlotKey() + "LevelName", "Level1");
		Player_Location = PlayerPrefs.GetString(SlotKey() + "Player_Location");
		CurrentLevelBoxSide = PlayerPrefs.GetString(SlotKey() + "Player_LevelBoxSide", "default");
		CurrentBoxSideNum = PlayerPrefs.GetInt(SlotKey() + "Player_BoxSideNum", 1);
		Player_Name = PlayerPrefs.GetString(SlotKey() + "Player_Name");
		Player_Skin = PlayerPrefs.GetString(SlotKey() + "Player_Skin");
		Player_Level = PlayerPrefs.GetInt(SlotKey() + "Player_Level");
		Player_Health = PlayerPrefs.GetFloat(SlotKey() + "Player_Health");
		Player_MaxHealth = PlayerPrefs.GetFloat(SlotKey() + "Player_MaxHealth");
		Player_Energy = PlayerPrefs.GetFloat(SlotKey() + "Player_Energy");
		Player_MaxEnergy = PlayerPrefs.GetFloat(SlotKey() + "Player_MaxEnergy");
		Player_Exp = PlayerPrefs.GetFloat(SlotKey() + "Player_Exp");
		Player_MaxExp = PlayerPrefs.GetFloat(SlotKey() + "Player_MaxExp");
		PlayerMoveDATA.GameTimeLeft = PlayerPrefs.GetInt(SlotKey() + "PlayTimeLeft");
		ExitMessageStartPos = ExitMessage.transform.position;
		PlayerStartPos = PlayerMoveDATA.transform.localPosition;
		LoadMapImage();
	}

	/// <summary>
	/// Loads side CurrentLevelBoxSide + CurrentBoxSideNum from the cache. A continued slot puts the
	/// ball on its saved cell, anything else on the start cell.
	/// </summary>
	public void LoadMapImage () {
		// The map loaders cache level names in lower case, so "Level1" is read as "level1".
		string MapFileName = Application.persistentDataPath + "/gen2_" + CurrentLevelName.ToLower() + "_" + CurrentLevelBoxSide + CurrentBoxSideNum + "_MapPic.bin";
		object MapBytes = SaveLoad.LoadFile(MapFileName);
		if (MapBytes == null) {
			Debug.Log("Map picture is not cached: " + MapFileName);
			PlayerMoveDATA.LevelLoadedOK = false;
			return;
		}
		MapPicture = new Texture2D(32, 32, TextureFormat.RGB24, false);
		MapPicture.LoadImage((byte[])MapBytes);

		BlockGrid = new Array2D[32];
		for (int y = 0; y < 32; y++) {
			BlockGrid[y] = new Array2D();
			for (int x = 0; x < 32 && y < MapPicture.height && x < MapPicture.width; x++) {
				// The same wall test as PlayerBallTryMove: red over 10.
				Color32 MapCellColor = MapPicture.GetPixel(x, y);
				if (MapCellColor.r > 10) {
					GameObject Block = (GameObject)Instantiate(BlockPrefab, transform.position, transform.rotation);
					Block.transform.parent = transform;
					Block.transform.localPosition = new Vector3(x, 0, y);
					BlockGrid[y].subArray[x] = Block;
				}
			}
		}

		ExitMessage.transform.position = ExitMessageStartPos;
		if (PlayerPrefs.GetString(SlotKey() + "SlotIsGen2") == "It'sContinue")
			PlayerMoveDATA.transform.localPosition = new Vector3(PlayerPrefs.GetFloat(SlotKey() + "Player_Pos_X"), PlayerPrefs.GetFloat(SlotKey() + "Player_Pos_Y"), PlayerPrefs.GetFloat(SlotKey() + "Player_Pos_Z"));
		else
			PlayerMoveDATA.transform.localPosition = PlayerStartPos;
		Debug.Log("Map loaded: " + MapFileName);
		PlayerMoveDATA.LevelLoadedOK = true;
		PlayerMoveDATA.GameStarted = true;
		PlayerMoveDATA.ReleaseArrows();
	}

	/// <summary>
	/// Sent on the level exit: every block shrinks and destroys itself.
	/// </summary>
	public void NeedToDestroy () {
		foreach (Array2D Row in BlockGrid)
			foreach (GameObject Block in Row.subArray)
				if (Block) Block.SendMessage("NeedToDestroy", SendMessageOptions.DontRequireReceiver);
	}
}
