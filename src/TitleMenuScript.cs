/*
 * Drives a title screen by sliding menu folders along their local x axis and tracking the open
 * menu in a string, which Update reads so that Escape can step back or quit. Each SwitchTo method
 * sets every folder's position at once, so the outcome does not depend on which menu was open
 * before. BeginNewGame resets one save slot in PlayerPrefs and then loads the first level.
 * LoadGame reads the level name stored for that same slot. The slot keys come from static fields
 * on AutoSaveGameScript.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TitleMenuScript : MonoBehaviour
{
	public GameObject MenuFolder_MainMenu;
	public GameObject MenuFolder_NewGame;
	public GameObject MenuFolder_Continue;
	public GameObject MenuFolder_About;
	public GameObject SlotsFolder;
	public GameObject SlotOverWriteFolder;
	public GameObject LoadingBox;
	
	/// <summary>
	/// Holds one of "MainMenu", "NewGame", "Continue", "About", "SlotOverWrite" or "Loading".
	/// Update compares it against these exact strings, so any new menu name must also be handled
	/// there.
	/// </summary>
	public string CurrentMenu = "MainMenu";
	
	/// <summary>
	/// Reads the position, changes it and writes it back because Vector3 is a struct, and C# does
	/// not allow assigning transform.localPosition.x directly.
	/// </summary>
	private static void SetLocalX(GameObject folder, float x)
	{
		Vector3 position = folder.transform.localPosition;
		position.x = x;
		folder.transform.localPosition = position;
	}
	
	/// <summary>
	/// Each SwitchTo method places its own folder at x 0.6 and the other menu folders and loading
	/// box at 100.6. The slot folders use 0 and 100 instead. Slots sit at 0 for both NewGame and
	/// Continue.
	/// </summary>
	public void SwitchTo_Folder_MainMenu()
	{
		Debug.Log("back to MainMenu");
		SetLocalX(MenuFolder_MainMenu, 0.6f);
		SetLocalX(MenuFolder_NewGame, 100.6f);
		SetLocalX(MenuFolder_Continue, 100.6f);
		SetLocalX(MenuFolder_About, 100.6f);
		SetLocalX(SlotsFolder, 100);
		SetLocalX(SlotOverWriteFolder, 100);
		SetLocalX(LoadingBox, 100.6f);
		CurrentMenu = "MainMenu";
	}
	
	public void SwitchTo_Folder_NewGame()
	{
		Debug.Log("NewGame menu opened");
		SetLocalX(MenuFolder_MainMenu, 100.6f);
		SetLocalX(MenuFolder_NewGame, 0.6f);
		SetLocalX(MenuFolder_Continue, 100.6f);
		SetLocalX(MenuFolder_About, 100.6f);
		SetLocalX(SlotsFolder, 0);
		SetLocalX(SlotOverWriteFolder, 100);
		SetLocalX(LoadingBox, 100.6f);
		CurrentMenu = "NewGame";
	}
	
	public void SwitchTo_Folder_Continue()
	{
		Debug.Log("Continue menu opened");
		SetLocalX(MenuFolder_MainMenu, 100.6f);
		SetLocalX(MenuFolder_NewGame, 100.6f);
		SetLocalX(MenuFolder_Continue, 0.6f);
		SetLocalX(MenuFolder_About, 100.6f);
		SetLocalX(SlotsFolder, 0);
		SetLocalX(SlotOverWriteFolder, 100);
		SetLocalX(LoadingBox, 100.6f);
		CurrentMenu = "Continue";
	}
		
	public void SwitchTo_Folder_About()
	{
		Debug.Log("About menu opened");
		SetLocalX(MenuFolder_MainMenu, 100.6f);
		SetLocalX(MenuFolder_NewGame, 100.6f);
		SetLocalX(MenuFolder_Continue, 100.6f);
		SetLocalX(MenuFolder_About, 0.6f);
		SetLocalX(SlotsFolder, 100);
		SetLocalX(SlotOverWriteFolder, 100);
		SetLocalX(LoadingBox, 100.6f);
		CurrentMenu = "About";
	}

	public void SwitchTo_Folder_SlotOverWrite()
	{
		Debug.Log("SlotOverWrite opened");
		SetLocalX(MenuFolder_MainMenu, 100.6f);
		SetLocalX(MenuFolder_NewGame, 100.6f);
		SetLocalX(MenuFolder_Continue, 100.6f);
		SetLocalX(MenuFolder_About, 100.6f);
		SetLocalX(SlotsFolder, 100);
		SetLocalX(SlotOverWriteFolder, 0);
		SetLocalX(LoadingBox, 100.6f);
		CurrentMenu = "SlotOverWrite";
	}
	
	public void SwitchTo_Folder_Loading()
	{
		Debug.Log("Loading opened");
		SetLocalX(MenuFolder_MainMenu, 100.6f);
		SetLocalX(MenuFolder_NewGame, 100.6f);
		SetLocalX(MenuFolder_Continue, 100.6f);
		SetLocalX(MenuFolder_About, 100.6f);
		SetLocalX(SlotsFolder, 100);
		SetLocalX(SlotOverWriteFolder, 100);
		SetLocalX(LoadingBox, 0.6f);
		CurrentMenu = "Loading";
	}
	
	/// <summary>
	/// Only opens an external page in the system browser through Application.OpenURL. It does not
	/// change folders or CurrentMenu.
	/// </summary>
	public void SwitchTo_BannerWebSite()
	{
		Debug.Log("2017 SwitchTo_BannerWebSite opened");
		
		Application.OpenURL("http://banner.example/game_page");
	}
	
	/// <summary>
	/// This is an iterator, so it must be started with StartCoroutine; calling it directly runs
	/// none of its body. Keys are built as "Slot" + slot + "sub" + subslot + suffix, so slot 2, sub
	/// 1 gives "Slot2sub1_LevelName".
	/// </summary>
	public IEnumerator BeginNewGame()
	{
		// Clearing these keys leaves position, stats and play time absent for the slot, so later
		// reads get PlayerPrefs defaults instead of the previous game's values.
		PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_SlotIsGen2");
		PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_LevelName");
		PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_Pos_X");
		PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_Pos_Y");
		PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_Pos_Z");
		PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_Angle_X");
		PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_Angle_Y");
		PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_Angle_Z");
		PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_Health");
		PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_MaxHealth");
		PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_Energy");
		PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_MaxEnergy");
		PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_Exp");
		PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_MaxExp");
		PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_Level");
		PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_Location");
		PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_Name");
		PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_Skin");
		
		PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_PlayTimeLeft");
			
		// These writes overwrite any existing values, including keys that were not deleted above.
		PlayerPrefs.SetString("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_SlotIsGen2", "It'sNewGame");
		PlayerPrefs.SetString("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_LevelName", "Level1");
		PlayerPrefs.SetString("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_LevelBoxSide", "default");
		PlayerPrefs.SetInt("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_BoxSideNum", 1);
		PlayerPrefs.SetString("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_Name", "TestPlayerName");
		PlayerPrefs.SetString("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_Skin", "S111100000000");
			
		PlayerPrefs.SetString("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_PlayerOnStartUp", "AtStartPoint");
		
		
		SwitchTo_Folder_Loading();
		
		
		// Gives the game a few frames with the loading box in place before the blocking scene load
		// starts.
		yield return new WaitForSeconds(0.2f);
		
		Application.LoadLevel("Level1");
	}
	
	public void LoadGame()
	{
		// GetString returns an empty string for a missing key, so a slot that was never saved
		// loads nothing and the menu stays as it is.
		string NeedLevelName = PlayerPrefs.GetString("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_LevelName");
		Debug.Log("NeedLevelName: " + NeedLevelName);
		if (NeedLevelName != string.Empty && NeedLevelName != null)
			Application.LoadLevel(NeedLevelName);
	}
	
	/// <summary>
	/// Escape on MainMenu quits the application. On NewGame, Continue or About it returns to
	/// MainMenu. On SlotOverWrite or Loading it does nothing.
	/// </summary>
	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (CurrentMenu == "MainMenu")
			{
				Application.Quit();
			}
			else
			{
				if (CurrentMenu == "NewGame")
				{
					SwitchTo_Folder_MainMenu();
				}
				else
				{
					if (CurrentMenu == "Continue")
					{
						SwitchTo_Folder_MainMenu();
					}
					else
					{
						if (CurrentMenu == "About")
						{
							SwitchTo_Folder_MainMenu();
						}
					}
				}
			}
		}
	}
	
	public void Main()
	{
	}
}
