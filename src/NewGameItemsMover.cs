/*
 * Fills the new-game menu with a summary of four save slots and slides that panel up into view.
 * Start zeroes the panel's local x and z, reads each slot's sub-slot 1 values from PlayerPrefs
 * into the shared Player_ fields, writes them into that slot's TextMesh labels and thumbnail, and
 * finally parks the panel at local y = -2. The fields are reused slot after slot, so after Start
 * they hold slot 4's values. ActivateMoveUp puts the panel at y = -1.5 and raises the flag that
 * Update watches, and Update lifts the panel each frame until it reaches y = 0.
 */
using UnityEngine;

public class NewGameItemsMover : MonoBehaviour {

	/// <summary>
	/// Scratch values for the slot being read; each slot block overwrites them all before filling
	/// its labels.
	/// </summary>
	private float Player_Pos_X;
	private float Player_Pos_Y;
	private float Player_Pos_Z;
	private float Player_Angle;
		
	private float Player_Health;
	private float Player_MaxHealth;
	private float Player_Energy;
	private float Player_MaxEnergy;
	private float Player_Exp;
	private float Player_MaxExp;
	private int Player_Level;	
	private string Player_Location;

	/// <summary>
	/// Rise speed in local units per second, scaled by frame time in ItemsMoveUp; at 4.0 the trip
	/// from -1.5 to 0 takes 0.375 seconds.
	/// </summary>
	private float MoveUpSpeed = 4.0f;
	private float MoveDownSpeed = 0.1f;
	/// <summary>
	/// Set by ActivateMoveUp and cleared by Update once the panel reaches y = 0. Being public, it
	/// can also be set directly, and the rise then starts from wherever the panel is, such as the
	/// -2 left by Start.
	/// </summary>
	public bool NeedItemsMoveUp;

	/// <summary>
	/// Restarts the slide: the panel jumps to y = -1.5, the NewGameMenu object is placed at local y
	/// = 0, and the flag hands motion over to Update. An active object named NewGameMenu must exist
	/// in the scene, since GameObject.Find returns null otherwise.
	/// </summary>
	public void ActivateMoveUp() {
		Vector3 ItemsPos = transform.localPosition;
		ItemsPos.y = -1.5f;
		transform.localPosition = ItemsPos;
		NeedItemsMoveUp = true;
		Vector3 MenuPos = GameObject.Find("NewGameMenu").transform.localPosition;
		MenuPos.y = 0;
		GameObject.Find("NewGameMenu").transform.localPosition = MenuPos;
	}

	/// <summary>
	/// Each of the four slot blocks below repeats one pattern with keys prefixed SlotNsub1_, so
	/// only sub-slot 1 of each slot is read here, the same sub-slot NewGameItemClick selects.
	/// </summary>
	public void Start() {
		// x, y and z are written one at a time, rereading localPosition between writes; the result
		// is (0, -1.5, 0) until the last step lowers y to -2.
		Vector3 StartPosition = transform.localPosition;
		StartPosition.y = -1.5f;
		transform.localPosition = StartPosition;
		StartPosition = transform.localPosition;
		StartPosition.x = 0;
		transform.localPosition = StartPosition;
		StartPosition = transform.localPosition;
		StartPosition.z = 0;
		transform.localPosition = StartPosition;
		
		//for slot 1
		Player_Pos_X = PlayerPrefs.GetFloat("Slot1sub1_Player_Pos_X");
		Player_Pos_Y = PlayerPrefs.GetFloat("Slot1sub1_Player_Pos_Y");
		Player_Pos_Z = PlayerPrefs.GetFloat("Slot1sub1_Player_Pos_Z");
		Player_Angle = PlayerPrefs.GetFloat("Slot1sub1_Player_Angle");
			
		Player_Health = PlayerPrefs.GetFloat("Slot1sub1_Player_Health");
		Player_MaxHealth = PlayerPrefs.GetFloat("Slot1sub1_Player_MaxHealth");
		Player_Energy = PlayerPrefs.GetFloat("Slot1sub1_Player_Energy");
		Player_MaxEnergy = PlayerPrefs.GetFloat("Slot1sub1_Player_MaxEnergy");
		Player_Exp = PlayerPrefs.GetFloat("Slot1sub1_Player_Exp");
		Player_MaxExp = PlayerPrefs.GetFloat("Slot1sub1_Player_MaxExp");
		// Level is read as the int that SaveCurrentGame stores.
		Player_Level = PlayerPrefs.GetInt("Slot1sub1_Player_Level");	
		Player_Location = PlayerPrefs.GetString("Slot1sub1_Player_Location");
		
		// A stored X of 0 marks the slot as empty; GetFloat returns 0 for a missing key, so a slot
		// that was never saved lands in this branch and shows placeholder text.
		if(Player_Pos_X == 0) {
			GameObject.Find("NewGameSlot1PlayerName").GetComponent<TextMesh>().text = "<Slot 1 is empty>";
			GameObject.Find("NewGameSlot1Location").GetComponent<TextMesh>().text = "..no data..";
			GameObject.Find("NewGameSlot1PlayerLevel").GetComponent<TextMesh>().text = "..no data..";
			GameObject.Find("NewGameSlot1PlayerHealth").GetComponent<TextMesh>().text = "..no data..";
		}
		else {
			GameObject.Find("NewGameSlot1PlayerName").GetComponent<TextMesh>().text = "Player can not set name yet :(";
			GameObject.Find("NewGameSlot1Location").GetComponent<TextMesh>().text = Player_Location;
			// Numbers are joined with default formatting, so level 3 with 45.5 exp shows as
			// "Level: 3   Exp: 45.5".
			GameObject.Find("NewGameSlot1PlayerLevel").GetComponent<TextMesh>().text = "Level: " + Player_Level + "   Exp: " + Player_Exp;
			GameObject.Find("NewGameSlot1PlayerHealth").GetComponent<TextMesh>().text = "Health: " + Player_Health + "   Energy: " + Player_Energy;
			
			//picture from slot 1
			string ThumbOneSaveFile = Application.persistentDataPath + "/" + "Slot1sub1_ScreenPic.bin";
			// LoadImage decodes PNG or JPG bytes and resizes the texture to the image, so 128 by
			// 128 is only the starting size.
			Texture2D ThumbOne = new Texture2D(128, 128, TextureFormat.RGB24, false);
			ThumbOne.LoadImage((byte[])SaveLoad.LoadFile(ThumbOneSaveFile)); // TextureFormat.RGB24
			// Reading .material gives this renderer its own material instance, so each slot's
			// picture is set without touching a shared material.
			GameObject.Find("NewGameSlot1Pic").GetComponent<Renderer>().material.mainTexture = ThumbOne;
		}
		//end of slot 1
		
		//for slot 2
		Player_Pos_X = PlayerPrefs.GetFloat("Slot2sub1_Player_Pos_X");
		// Slots 2 to 4 repeat slot 1's emptiness test and label layout, changing only the key
		// prefix and the object names, such as NewGameSlot2Location.
		Player_Pos_Y = PlayerPrefs.GetFloat("Slot2sub1_Player_Pos_Y");
		Player_Pos_Z = PlayerPrefs.GetFloat("Slot2sub1_Player_Pos_Z");
		Player_Angle = PlayerPrefs.GetFloat("Slot2sub1_Player_Angle");
			
		Player_Health = PlayerPrefs.GetFloat("Slot2sub1_Player_Health");
		Player_MaxHealth = PlayerPrefs.GetFloat("Slot2sub1_Player_MaxHealth");
		Player_Energy = PlayerPrefs.GetFloat("Slot2sub1_Player_Energy");
		Player_MaxEnergy = PlayerPrefs.GetFloat("Slot2sub1_Player_MaxEnergy");
		Player_Exp = PlayerPrefs.GetFloat("Slot2sub1_Player_Exp");
		Player_MaxExp = PlayerPrefs.GetFloat("Slot2sub1_Player_MaxExp");
		Player_Level = PlayerPrefs.GetInt("Slot2sub1_Player_Level");	
		Player_Location = PlayerPrefs.GetString("Slot2sub1_Player_Location");
		
		if(Player_Pos_X == 0) {
			GameObject.Find("NewGameSlot2PlayerName").GetComponent<TextMesh>().text = "<Slot 2 is empty>";
			GameObject.Find("NewGameSlot2Location").GetComponent<TextMesh>().text = "..no data..";
			GameObject.Find("NewGameSlot2PlayerLevel").GetComponent<TextMesh>().text = "..no data..";
			GameObject.Find("NewGameSlot2PlayerHealth").GetComponent<TextMesh>().text = "..no data..";
		}
		else {
			GameObject.Find("NewGameSlot2PlayerName").GetComponent<TextMesh>().text = "Player can not set name yet :(";
			GameObject.Find("NewGameSlot2Location").GetComponent<TextMesh>().text = Player_Location;
			GameObject.Find("NewGameSlot2PlayerLevel").GetComponent<TextMesh>().text = "Level: " + Player_Level + "   Exp: " + Player_Exp;
			GameObject.Find("NewGameSlot2PlayerHealth").GetComponent<TextMesh>().text = "Health: " + Player_Health + "   Energy: " + Player_Energy;
			
			//picture from slot 2
			string ThumbOneSaveFile = Application.persistentDataPath + "/" + "Slot2sub1_ScreenPic.bin";
			// Each slot builds a fresh Texture2D; sharing one would leave every picture showing
			// the last slot decoded.
			Texture2D ThumbOne = new Texture2D(128, 128, TextureFormat.RGB24, false);
			ThumbOne.LoadImage((byte[])SaveLoad.LoadFile(ThumbOneSaveFile)); // TextureFormat.RGB24
			GameObject.Find("NewGameSlot2Pic").GetComponent<Renderer>().material.mainTexture = ThumbOne;
		}
		//end of slot 2
		
		//for slot 3
		Player_Pos_X = PlayerPrefs.GetFloat("Slot3sub1_Player_Pos_X");
		Player_Pos_Y = PlayerPrefs.GetFloat("Slot3sub1_Player_Pos_Y");
		Player_Pos_Z = PlayerPrefs.GetFloat("Slot3sub1_Player_Pos_Z");
		Player_Angle = PlayerPrefs.GetFloat("Slot3sub1_Player_Angle");
			
		Player_Health = PlayerPrefs.GetFloat("Slot3sub1_Player_Health");
		Player_MaxHealth = PlayerPrefs.GetFloat("Slot3sub1_Player_MaxHealth");
		Player_Energy = PlayerPrefs.GetFloat("Slot3sub1_Player_Energy");
		Player_MaxEnergy = PlayerPrefs.GetFloat("Slot3sub1_Player_MaxEnergy");
		Player_Exp = PlayerPrefs.GetFloat("Slot3sub1_Player_Exp");
		Player_MaxExp = PlayerPrefs.GetFloat("Slot3sub1_Player_MaxExp");
		Player_Level = PlayerPrefs.GetInt("Slot3sub1_Player_Level");	
		Player_Location = PlayerPrefs.GetString("Slot3sub1_Player_Location");
		
		if(Player_Pos_X == 0) {
			GameObject.Find("NewGameSlot3PlayerName").GetComponent<TextMesh>().text = "<Slot 3 is empty>";
			GameObject.Find("NewGameSlot3Location").GetComponent<TextMesh>().text = "..no data..";
			GameObject.Find("NewGameSlot3PlayerLevel").GetComponent<TextMesh>().text = "..no data..";
			GameObject.Find("NewGameSlot3PlayerHealth").GetComponent<TextMesh>().text = "..no data..";
		}
		else {
			GameObject.Find("NewGameSlot3PlayerName").GetComponent<TextMesh>().text = "Player can not set name yet :(";
			GameObject.Find("NewGameSlot3Location").GetComponent<TextMesh>().text = Player_Location;
			GameObject.Find("NewGameSlot3PlayerLevel").GetComponent<TextMesh>().text = "Level: " + Player_Level + "   Exp: " + Player_Exp;
			GameObject.Find("NewGameSlot3PlayerHealth").GetComponent<TextMesh>().text = "Health: " + Player_Health + "   Energy: " + Player_Energy;
			
			//picture from slot 3
			string ThumbOneSaveFile = Application.persistentDataPath + "/" + "Slot3sub1_ScreenPic.bin";
			Texture2D ThumbOne = new Texture2D(128, 128, TextureFormat.RGB24, false);
			ThumbOne.LoadImage((byte[])SaveLoad.LoadFile(ThumbOneSaveFile)); // TextureFormat.RGB24
			GameObject.Find("NewGameSlot3Pic").GetComponent<Renderer>().material.mainTexture = ThumbOne;
		}
		//end of slot 3
		
		//for slot 4
		Player_Pos_X = PlayerPrefs.GetFloat("Slot4sub1_Player_Pos_X");
		Player_Pos_Y = PlayerPrefs.GetFloat("Slot4sub1_Player_Pos_Y");
		Player_Pos_Z = PlayerPrefs.GetFloat("Slot4sub1_Player_Pos_Z");
		Player_Angle = PlayerPrefs.GetFloat("Slot4sub1_Player_Angle");
			
		Player_Health = PlayerPrefs.GetFloat("Slot4sub1_Player_Health");
		Player_MaxHealth = PlayerPrefs.GetFloat("Slot4sub1_Player_MaxHealth");
		Player_Energy = PlayerPrefs.GetFloat("Slot4sub1_Player_Energy");
		Player_MaxEnergy = PlayerPrefs.GetFloat("Slot4sub1_Player_MaxEnergy");
		Player_Exp = PlayerPrefs.GetFloat("Slot4sub1_Player_Exp");
		Player_MaxExp = PlayerPrefs.GetFloat("Slot4sub1_Player_MaxExp");
		Player_Level = PlayerPrefs.GetInt("Slot4sub1_Player_Level");	
		Player_Location = PlayerPrefs.GetString("Slot4sub1_Player_Location");
		
		if(Player_Pos_X == 0) {
			GameObject.Find("NewGameSlot4PlayerName").GetComponent<TextMesh>().text = "<Slot 4 is empty>";
			GameObject.Find("NewGameSlot4Location").GetComponent<TextMesh>().text = "..no data..";
			GameObject.Find("NewGameSlot4PlayerLevel").GetComponent<TextMesh>().text = "..no data..";
			GameObject.Find("NewGameSlot4PlayerHealth").GetComponent<TextMesh>().text = "..no data..";
		}
		else {
			GameObject.Find("NewGameSlot4PlayerName").GetComponent<TextMesh>().text = "Player can not set name yet :(";
			GameObject.Find("NewGameSlot4Location").GetComponent<TextMesh>().text = Player_Location;
			GameObject.Find("NewGameSlot4PlayerLevel").GetComponent<TextMesh>().text = "Level: " + Player_Level + "   Exp: " + Player_Exp;
			GameObject.Find("NewGameSlot4PlayerHealth").GetComponent<TextMesh>().text = "Health: " + Player_Health + "   Energy: " + Player_Energy;
			
			//picture from slot 4
			string ThumbOneSaveFile = Application.persistentDataPath + "/" + "Slot4sub1_ScreenPic.bin";
			Texture2D ThumbOne = new Texture2D(128, 128, TextureFormat.RGB24, false);
			ThumbOne.LoadImage((byte[])SaveLoad.LoadFile(ThumbOneSaveFile)); // TextureFormat.RGB24
			GameObject.Find("NewGameSlot4Pic").GetComponent<Renderer>().material.mainTexture = ThumbOne;
		}
		//end of slot 4
		
		Vector3 EndPosition = transform.localPosition;
		// Final rest position below view; ActivateMoveUp later starts the rise from -1.5 rather
		// than from here.
		EndPosition.y = -2;
		transform.localPosition = EndPosition;
	}

	public void Update () {
		if(NeedItemsMoveUp) {
			ItemsMoveUp();
			// The last step usually overshoots, so y is snapped to exactly 0; at 60 fps a step is
			// about 0.067, so from y = -0.03 the panel would end near 0.037 before the snap.
			if(transform.localPosition.y >= 0) {
				NeedItemsMoveUp = false;
				Vector3 ItemsPos = transform.localPosition;
				ItemsPos.y = 0;
				transform.localPosition = ItemsPos;
			}
		}
	}

	public void ItemsMoveUp() {
		// The offset is speed times seconds since the last frame, so at 4.0 a 0.02 s frame moves
		// the panel 0.08 units whatever the frame rate.
		float NewY = transform.localPosition.y + MoveUpSpeed * Time.deltaTime;
		Vector3 ItemsPos = transform.localPosition;
		ItemsPos.y = NewY;
		transform.localPosition = ItemsPos;
	}
}
