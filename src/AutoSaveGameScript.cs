/*
 * Saves the player's state into PlayerPrefs under keys prefixed
 * "Slot{CurrentSaveSlot}sub{SubSlot}_", and writes a PNG screenshot of the screen to a file in
 * Application.persistentDataPath. The static CurrentSaveSlot and SubSlot are shared state that
 * callers must set to positive values before calling SaveCurrentGame. If either is not positive,
 * nothing is written, but the "GAME SAVED" message is still logged.
 */
using UnityEngine;

[System.Serializable]
public class AutoSaveGameScript : MonoBehaviour {
	
	/// <summary>
	/// -1 means no slot is chosen. The save gate needs a value above zero, so 0 also blocks saving.
	/// </summary>
	static public int CurrentSaveSlot = -1;
	static public int SubSlot = -1;
	static public int BoxSide = -1;
	
	/// <summary>
	/// Writes the given object to the Unity console with a fixed "WTF ::: " prefix.
	/// </summary>
	static public void WTF(object MessageText)
	{
		  Debug.Log("WTF ::: "+MessageText);
	}
	
	
	/// <summary>
	/// Parameters typed object are handled in two ways. Text values use a direct (string) cast, so
	/// a non-string argument throws. Numbers go through Convert.ToSingle, so an int, a double or a
	/// numeric string are all accepted.
	/// </summary>
	static public void SaveCurrentGame(object LevelName, object Player_Location,
		string Player_LevelBoxSide,  int Player_BoxSideNum,
		object Player_Pos_X, object Player_Pos_Y, object Player_Pos_Z,
		object Player_Angle_X, object Player_Angle_Y, object Player_Angle_Z,
		object Player_Health, object Player_MaxHealth, object Player_Energy,
		object Player_MaxEnergy, object Player_Exp, float Player_MaxExp,
		int Player_Level, object Player_Name, string Player_Skin, int PlayTimeLeft)
	{
		
		Debug.Log("CurrentSaveSlot :: "+CurrentSaveSlot+" :: SubSlot :: "+SubSlot);
		
		
		// For example, slot 2 with sub-slot 1 gives keys such as "Slot2sub1_LevelName". Sub-slots
		// let one slot hold several separate saves.
		if(CurrentSaveSlot > 0 && SubSlot > 0)
		{
			
			PlayerPrefs.SetString("Slot"+CurrentSaveSlot+"sub"+SubSlot+"_LevelName",(string)LevelName); 	
			PlayerPrefs.SetString("Slot"+CurrentSaveSlot+"sub"+SubSlot+"_Player_Location", (string)Player_Location); 
			PlayerPrefs.SetString("Slot"+CurrentSaveSlot+"sub"+SubSlot+"_Player_LevelBoxSide",Player_LevelBoxSide); 
			PlayerPrefs.SetInt("Slot"+CurrentSaveSlot+"sub"+SubSlot+"_Player_BoxSideNum",Player_BoxSideNum); 
			
			// Position and angle are stored as six separate float keys, because PlayerPrefs has no
			// vector type.
			PlayerPrefs.SetFloat("Slot"+CurrentSaveSlot+"sub"+SubSlot+"_Player_Pos_X",System.Convert.ToSingle(Player_Pos_X));
			PlayerPrefs.SetFloat("Slot"+CurrentSaveSlot+"sub"+SubSlot+"_Player_Pos_Y",System.Convert.ToSingle(Player_Pos_Y));
			PlayerPrefs.SetFloat("Slot"+CurrentSaveSlot+"sub"+SubSlot+"_Player_Pos_Z",System.Convert.ToSingle(Player_Pos_Z));
			PlayerPrefs.SetFloat("Slot"+CurrentSaveSlot+"sub"+SubSlot+"_Player_Angle_X",System.Convert.ToSingle(Player_Angle_X));
			PlayerPrefs.SetFloat("Slot"+CurrentSaveSlot+"sub"+SubSlot+"_Player_Angle_Y",System.Convert.ToSingle(Player_Angle_Y));
			PlayerPrefs.SetFloat("Slot"+CurrentSaveSlot+"sub"+SubSlot+"_Player_Angle_Z",System.Convert.ToSingle(Player_Angle_Z));
			
			
			PlayerPrefs.SetFloat("Slot"+CurrentSaveSlot+"sub"+SubSlot+"_Player_Health",System.Convert.ToSingle(Player_Health));
			PlayerPrefs.SetFloat("Slot"+CurrentSaveSlot+"sub"+SubSlot+"_Player_MaxHealth",System.Convert.ToSingle(Player_MaxHealth));
			PlayerPrefs.SetFloat("Slot"+CurrentSaveSlot+"sub"+SubSlot+"_Player_Energy",System.Convert.ToSingle(Player_Energy));
			PlayerPrefs.SetFloat("Slot"+CurrentSaveSlot+"sub"+SubSlot+"_Player_MaxEnergy",System.Convert.ToSingle(Player_MaxEnergy));
			PlayerPrefs.SetFloat("Slot"+CurrentSaveSlot+"sub"+SubSlot+"_Player_Exp",System.Convert.ToSingle(Player_Exp));
			PlayerPrefs.SetFloat("Slot"+CurrentSaveSlot+"sub"+SubSlot+"_Player_MaxExp",Player_MaxExp);
			PlayerPrefs.SetInt("Slot"+CurrentSaveSlot+"sub"+SubSlot+"_Player_Level",Player_Level);
			PlayerPrefs.SetString("Slot"+CurrentSaveSlot+"sub"+SubSlot+"_Player_Name",(string)Player_Name);
			PlayerPrefs.SetString("Slot"+CurrentSaveSlot+"sub"+SubSlot+"_Player_Skin",Player_Skin);
			
			PlayerPrefs.SetInt("Slot"+CurrentSaveSlot+"sub"+SubSlot+"_PlayTimeLeft",PlayTimeLeft);
			
			Texture2D texture;
 		    int ScreenWidth = Screen.width;
 			int ScreenHeight = Screen.height;
 			int Border = 1;
			// The texture is the full screen size, but the rectangle read below starts at (1,1)
			// and is one pixel smaller on each axis. At 1920x1080, a 1919x1079 region is copied to
			// the texture's origin.
			texture = new Texture2D(ScreenWidth, ScreenHeight, TextureFormat.RGB24, false);
			texture.ReadPixels(new Rect(Border, Border, ScreenWidth-Border, ScreenHeight-Border), 0, 0, false);
			// Apply uploads the pixels just read so that the later steps work on them.
			texture.Apply();
		 	// The screenshot is handed to _TextureScaleScript.Bilinear with 360 and 270 before it
		 	// is encoded.
		 	_TextureScaleScript.Bilinear (texture, 360, 270);
			byte[] screenPicBytes = texture.EncodeToPNG();
			// The file holds PNG bytes despite its .bin extension, and it uses the same slot and
			// sub-slot prefix as the PlayerPrefs keys.
			string filePictureName = Application.persistentDataPath + "/"+"Slot"+CurrentSaveSlot+"sub"+SubSlot+"_ScreenPic.bin";
			Debug.Log("filePictureName: "+filePictureName);
			SaveLoad.SaveFile(filePictureName, screenPicBytes);
			// Destroys the texture created above now that its bytes have been encoded.
			Destroy(texture);
			// This marker key is written last, after every other key and the screenshot file.
			PlayerPrefs.SetString("Slot"+CurrentSaveSlot+"sub"+SubSlot+"_SlotIsGen2","It'sContinue");
		}
		
		Debug.Log("--GAME SAVED-- Slot:"+CurrentSaveSlot+" sub:"+SubSlot);
    }
    
}
