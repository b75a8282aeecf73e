/*
 * Draws a main menu with Unity's immediate-mode GUI, and handles save slot choice and hero setup
 * before loading the play scene. A set of boolean flags decides which screen OnGUI draws each
 * frame. SwitchMenu clears every flag and then sets the one that matches the name it is given.
 * Start reads PlayerPrefs once to mark each of the four slots as empty or full, and loads the
 * slot's screenshot and play time. A slot button stores its number in SlotSelected and routes
 * through EmptySlotClick, FullSlotClick or YesOverwriteSlotClick to the hero screen, whose arrows
 * change four values that SetupPlayerSkin clamps and encodes. ContinueSlotClick then records the
 * slot in AutoSaveGameScript's static fields and, for a new game, rewrites that slot's keys before
 * loading the scene.
 */
using UnityEngine;

[System.Serializable]
public class TEST_MainMenuScript : MonoBehaviour {

	/** Main Menus **/
	public Texture2D TitleScreen;
	
	/// <summary>
	/// These four textures are drawn only as buttons on the title screen.
	/// </summary>
	public Texture2D NewGameNormalState;
	public Texture2D ContinueNormalState;
	public Texture2D OptionNormalState;
	public Texture2D AboutNormalState;
	
	/** Save Slot Menus **/
	public Texture2D Slot1_Empty;
	/// <summary>
	/// A slot's Empty texture is drawn whenever Start found no position saved for that slot.
	/// </summary>
	public Texture2D Slot2_Empty;
	public Texture2D Slot3_Empty;
	public Texture2D Slot4_Empty;
	
	/// <summary>
	/// A slot's Pic texture is drawn only when Start marked the slot full, and Start then replaces
	/// it with a texture loaded from disk, so any texture set in the Inspector is never shown.
	/// </summary>
	public Texture2D Slot1_Pic;
	public Texture2D Slot2_Pic;
	public Texture2D Slot3_Pic;
	public Texture2D Slot4_Pic;
	
	public Texture2D BeginNewGame;
	public Texture2D MakeYourHero;
	public Texture2D BackArrow;
	public Texture2D NewGameOverwriteSlot;
	public Texture2D YesButton;
	public Texture2D NoButton;
	
	public Texture2D LeftArrow;
	public Texture2D RightArrow;
	public Texture2D ContinueGame;
	public Texture2D AboutScreen;
	public Texture2D OptionsTitle;
	
	/** Make It Your Own **/
	public Texture2D PlayButton;
	public Texture2D CustomsMenus;
	/// <summary>
	/// The keyboard is opened only by SwitchMenu for the hero screen, and the hero block of OnGUI
	/// reads its text every frame. The hero flag must therefore be set only through SwitchMenu.
	/// </summary>
	private TouchScreenKeyboard MyKeyboard;
	/// <summary>
	/// The name is kept across menu switches, so leaving and coming back keeps the typed text; it
	/// is also the keyboard's starting text and the value saved as Player_Name.
	/// </summary>
	private string HeroName = "<Enter Your Name>";
	private string CurrentPlayerSkin = "S111100000000";
	/// <summary>
	/// SetupPlayerSkin clamps these choices to the ranges 0-1, 0-3, 0-2 and 0-3. They are never
	/// reset by SwitchMenu, so a later visit to the hero screen starts from the last choices.
	/// </summary>
	private int SuitValue = 0, AddonsValue = 0, HeadValue = 0, HeadAddonsValue = 0;
	
	/** Menu States **/
	private bool Show_Title_Menu = true;
	private bool Show_NewGame_Menu = false;
	private bool Show_ContinueGame_Menu = false;
	private bool Show_About_Menu = false;
	private bool Show_Options_Menu = false;
	private bool Show_NewGame_Overwrite = false;
	private bool Show_NewGame_MakeHero = false;
	private bool NeedClearSlotData = false;
	
	// Check which save slot is empty
	private bool IsSlot1Empty = true;
	private bool IsSlot2Empty = true;
	private bool IsSlot3Empty = true;
	private bool IsSlot4Empty = true;
	
	// Getting saved playing times
	private string Slot1PlayTimeText = "may be 2 days 18 hours 15 minutes 33 seconds";
	private string Slot2PlayTimeText = "may be 2 days 18 hours 15 minutes 33 seconds";
	private string Slot3PlayTimeText = "may be 2 days 18 hours 15 minutes 33 seconds";
	private string Slot4PlayTimeText = "may be 2 days 18 hours 15 minutes 33 seconds";
	
	/** Player Model Skin **/	
	public GameObject PlayerViewObject;
	
	/** Control Switching Menu **/
	private bool SlotPrepared = false;
	/// <summary>
	/// SlotSelected is 0 for none and 1-4 once a slot button is pressed; the click handlers read it
	/// after the button sets it.
	/// </summary>
	private int SlotSelected = 0;
	
	/** Default Scripts **/
	public void SwitchMenu(string MenuName) {
		Show_Title_Menu = false;
		
		Show_NewGame_Menu = false;
		Show_ContinueGame_Menu = false;
		Show_About_Menu = false;
		Show_Options_Menu = false;
		Show_NewGame_Overwrite = false;
		Show_NewGame_MakeHero = false;
		// Each switch resets the skin string. Only the hero screen builds it again below, from
		// the choices kept since the last visit.
		CurrentPlayerSkin = "S000000000000";
			
		if (MenuName == "Title_Menu") {
			Show_Title_Menu = true;
			NeedClearSlotData = false;
		}
			
		if (MenuName == "NewGame_Menu") 			Show_NewGame_Menu = true;
		if (MenuName == "ContinueGame_Menu") 		Show_ContinueGame_Menu = true;
		if (MenuName == "About_Menu") 				Show_About_Menu = true;
		if (MenuName == "Options_Menu") 			Show_Options_Menu = true;
		if (MenuName == "NewGame_Overwrite_Menu")	Show_NewGame_Overwrite = true;
		
		// SetupPlayerSkin must run here because the skin string was just reset above; it rebuilds
		// the string from the kept choice values.
		if (MenuName == "NewGame_MakeHero") {
			Show_NewGame_MakeHero = true;
			SetupPlayerSkin();
			// The keyboard must be opened before the next OnGUI frame, since the hero block reads
			// MyKeyboard.text right away.
			MyKeyboard = TouchScreenKeyboard.Open(HeroName);
		}
		
		Debug.Log("Switch to: " + MenuName);
	}
	
	/// <summary>
	/// A slot counts as full when its saved X position is nonzero. A missing key reads as 0, so a
	/// save whose X is exactly 0 also looks empty.
	/// </summary>
	public void Start() {
		string tempUrl;
		
		// Check Slot 1 to see if it's empty or there's something to load
		if (PlayerPrefs.GetFloat("Slot1sub1_Player_Pos_X") != 0) {
			IsSlot1Empty = false;
			// The screenshot path is the persistent data folder plus a fixed file name per slot,
			// such as "Slot1sub1_ScreenPic.bin".
			tempUrl = Application.persistentDataPath + "/" + "Slot1sub1_ScreenPic.bin";
			Slot1_Pic = new Texture2D(360, 270, TextureFormat.RGB24, false);
			// LoadImage resizes the texture to the decoded image, so the 360x270 size given above
			// is only a starting size.
			Slot1_Pic.LoadImage((byte[])SaveLoad.LoadFile(tempUrl));
			
			// The play time is stored as an int under "_PlayTimeLeft" and turned into the label
			// text by _Seconds.toString.
			Slot1PlayTimeText = _Seconds.toString(PlayerPrefs.GetInt("Slot1sub1_PlayTimeLeft"));
		} else {
			IsSlot1Empty = true;
		}
		
		// Check Slot 2 to see if it's empty or there's something to load		
		if (PlayerPrefs.GetFloat("Slot2sub1_Player_Pos_X") != 0) {
			IsSlot2Empty = false;
			tempUrl = Application.persistentDataPath + "/" + "Slot2sub1_ScreenPic.bin";
			Slot2_Pic = new Texture2D(360, 270, TextureFormat.RGB24, false);
			Slot2_Pic.LoadImage((byte[])SaveLoad.LoadFile(tempUrl));
			
			Slot2PlayTimeText = _Seconds.toString(PlayerPrefs.GetInt("Slot2sub1_PlayTimeLeft"));
		} else {
			IsSlot2Empty = true;
		}
		
		// Check Slot 3 to see if it's empty or there's something to load
		if (PlayerPrefs.GetFloat("Slot3sub1_Player_Pos_X") != 0) {
			IsSlot3Empty = false;
			tempUrl = Application.persistentDataPath + "/" + "Slot3sub1_ScreenPic.bin";
			Slot3_Pic = new Texture2D(360, 270, TextureFormat.RGB24, false);
			Slot3_Pic.LoadImage((byte[])SaveLoad.LoadFile(tempUrl));
			
			Slot3PlayTimeText = _Seconds.toString(PlayerPrefs.GetInt("Slot3sub1_PlayTimeLeft"));
		} else {
			IsSlot3Empty = true;
		}
		
		// Check Slot 4 to see if it's empty or there's something to load
		if (PlayerPrefs.GetFloat("Slot4sub1_Player_Pos_X") != 0) {
			IsSlot4Empty = false;
			tempUrl = Application.persistentDataPath + "/" + "Slot4sub1_ScreenPic.bin";
			Slot4_Pic = new Texture2D(360, 270, TextureFormat.RGB24, false);
			Slot4_Pic.LoadImage((byte[])SaveLoad.LoadFile(tempUrl));
			
			Slot4PlayTimeText = _Seconds.toString(PlayerPrefs.GetInt("Slot4sub1_PlayTimeLeft"));
		} else {
			IsSlot4Empty = true;
		}
	}
	
	// Show GUI Depending on Menu State
	public void OnGUI() {
		
		/** Title/Main Menu **/
		if (Show_Title_Menu) {
			// Every screen uses fixed pixel rectangles laid out for a 1024-wide area; nothing here
			// scales them to the real screen size.
			GUI.DrawTexture(new Rect(0, 0, 1024, 1024), TitleScreen, ScaleMode.ScaleToFit, true);
			
			if (GUI.Button(new Rect(445, 32, 200, 75), NewGameNormalState, GUIStyle.none)) {		// New Game	
				// SlotSelected is cleared before entering a slot screen, so a choice made on an
				// earlier visit does not carry over.
				SlotSelected = 0;
				SwitchMenu("NewGame_Menu");	
			}
			
			if (GUI.Button(new Rect(535, 152, 411, 75), ContinueNormalState, GUIStyle.none)) {	// Continue
				SlotSelected = 0;
				SwitchMenu("ContinueGame_Menu");
			}
			if (GUI.Button(new Rect(563, 271, 425, 79), AboutNormalState, GUIStyle.none)) {	// About	
				SwitchMenu("About_Menu");
			}
			if (GUI.Button(new Rect(560, 590, 415, 77), OptionNormalState, GUIStyle.none)) {		// Options
				SwitchMenu("Options_Menu");	
			}
		}
		
		/** New Game Menu **/
		if (Show_NewGame_Menu) {
			// On this screen an empty slot goes straight to the hero screen, and a full slot first
			// asks whether to overwrite. The play-time label sits 20 px above the button and is
			// drawn only for full slots.
			GUI.DrawTexture(new Rect(0, 0, 1024, 128), BeginNewGame, ScaleMode.StretchToFill, true);
			
			if (IsSlot1Empty) {
				if (GUI.Button(new Rect(125, 137, 360, 270), Slot1_Empty, GUIStyle.none)) {
					SlotSelected = 1;
					EmptySlotClick();
				}
			} else {
				if (GUI.Button(new Rect(125, 137, 360, 270), Slot1_Pic, GUIStyle.none)) {
					SlotSelected = 1;
					FullSlotClick();
				}
				GUI.Label(new Rect(125, 117, 360, 20), Slot1PlayTimeText);
			}
			
			if (IsSlot2Empty) {
				if (GUI.Button(new Rect(521, 123, 360, 270), Slot2_Empty, GUIStyle.none)) {
					SlotSelected = 2;
					EmptySlotClick();
				}
			} else {
				if (GUI.Button(new Rect(521, 123, 360, 270), Slot2_Pic, GUIStyle.none)) {
					SlotSelected = 2;
					FullSlotClick();
				}
				GUI.Label(new Rect(521, 103, 360, 20), Slot2PlayTimeText);
			}
			
			if (IsSlot3Empty) {
				if (GUI.Button(new Rect(79, 437, 360, 270), Slot3_Empty, GUIStyle.none)) {
					SlotSelected = 3;
					EmptySlotClick();
				}
			} else {
				if (GUI.Button(new Rect(79, 437, 360, 270), Slot3_Pic, GUIStyle.none)) {
					SlotSelected = 3;
					FullSlotClick();
				}
				GUI.Label(new Rect(79, 417, 360, 20), Slot3PlayTimeText);
			}
			
			if (IsSlot4Empty) {
				if (GUI.Button(new Rect(470, 449, 360, 270), Slot4_Empty, GUIStyle.none)) {
					SlotSelected = 4;
					EmptySlotClick();
				}
			} else {
				if (GUI.Button(new Rect(470, 449, 360, 270), Slot4_Pic, GUIStyle.none)) {
					SlotSelected = 4;
					FullSlotClick();
				}
				GUI.Label(new Rect(470, 429, 360, 20), Slot4PlayTimeText);
			}
			
			if (GUI.Button(new Rect(841, 639, 179, 123), BackArrow, GUIStyle.none)) {
				SlotSelected = 0;
				SwitchMenu("Title_Menu");
			}
		}
		
		/** Save Overwrite/New Game Menu **/
		if (Show_NewGame_Overwrite) {
			GUI.DrawTexture(new Rect (244, 118, 580, 297), NewGameOverwriteSlot, ScaleMode.StretchToFill, true);
			
			// Yes uses the SlotSelected value that was set on the new game screen.
			if (GUI.Button (new Rect(117, 521, 288, 123), YesButton, GUIStyle.none)) {
				YesOverwriteSlotClick();
			}
			
			if (GUI.Button (new Rect(625, 523, 225, 143), NoButton, GUIStyle.none)) {
				// No goes back to the slot grid but keeps SlotSelected; the next slot press sets
				// it again.
				SwitchMenu("NewGame_Menu");
			}
		}
		
		/** Continue Game Menu **/
		if (Show_ContinueGame_Menu) {
			// On the continue screen, pressing an empty slot only records its number. Pressing a
			// full slot loads the game with its saved keys left as they are.
			GUI.DrawTexture(new Rect(0, 0, 1024, 128), ContinueGame, ScaleMode.StretchToFill, true);
			
			if (IsSlot1Empty) {
				if (GUI.Button(new Rect(125, 137, 360, 270), Slot1_Empty, GUIStyle.none)) {
					SlotSelected = 1;
				}
			} else {
				if (GUI.Button(new Rect(125, 137, 360, 270), Slot1_Pic, GUIStyle.none)) {
					SlotSelected = 1;
					ContinueSlotClick(false);
				}
				GUI.Label(new Rect(125, 117, 360, 20), Slot1PlayTimeText);
			}
			
			if (IsSlot2Empty) {
				if (GUI.Button(new Rect(521, 123, 360, 270), Slot2_Empty, GUIStyle.none)) {
					SlotSelected = 2;
				}
			} else {
				if (GUI.Button(new Rect(521, 123, 360, 270), Slot2_Pic, GUIStyle.none)) {
					SlotSelected = 2;
					ContinueSlotClick(false);
				}
				GUI.Label(new Rect(521, 103, 360, 20), Slot2PlayTimeText);
			}
			
			if (IsSlot3Empty) {
				if (GUI.Button(new Rect(79, 437, 360, 270), Slot3_Empty, GUIStyle.none)) {
					SlotSelected = 3;
				}
			} else {
				if (GUI.Button(new Rect(79, 437, 360, 270), Slot3_Pic, GUIStyle.none)) {
					SlotSelected = 3;
					ContinueSlotClick(false);
				}
				GUI.Label(new Rect(79, 417, 360, 20), Slot3PlayTimeText);
			}
			
			if (IsSlot4Empty) {
				if (GUI.Button(new Rect(470, 449, 360, 270), Slot4_Empty, GUIStyle.none)) {
					SlotSelected = 4;
				}
			} else {
				if (GUI.Button(new Rect(470, 449, 360, 270), Slot4_Pic, GUIStyle.none)) {
					SlotSelected = 4;
					ContinueSlotClick(false);
				}
				GUI.Label(new Rect(470, 429, 360, 20), Slot4PlayTimeText);
			}
			
			if (GUI.Button(new Rect(841, 639, 179, 123), BackArrow, GUIStyle.none)) {
				SlotSelected = 0;
				SwitchMenu("Title_Menu");
			}
		}
		
		/** About Game **/
		if (Show_About_Menu) {
			GUI.DrawTexture(new Rect(0, 0, 1024, 1024), AboutScreen, ScaleMode.StretchToFill, true);
			
			if (GUI.Button(new Rect(841, 639, 179, 123), BackArrow, GUIStyle.none)) {
				SlotSelected = 0;
				SwitchMenu("Title_Menu");
			}
		}
		
		/** Game Options **/
		if (Show_Options_Menu) {
			GUI.DrawTexture(new Rect(0, 0, 1024, 128), OptionsTitle, ScaleMode.StretchToFill, true);
			
			if (GUI.Button(new Rect(841, 639, 179, 123), BackArrow, GUIStyle.none)) {
				SlotSelected = 0;
				SwitchMenu("Title_Menu");
			}
		}
		
		/** Make It Your Own **/
		if (Show_NewGame_MakeHero) {
			GUI.DrawTexture(new Rect(0, 0, 1024, 128), MakeYourHero, ScaleMode.StretchToFill, true);
			GUI.DrawTexture(new Rect(411, 116, 301, 512), CustomsMenus, ScaleMode.StretchToFill, true);
			
			// The name is read from the touch keyboard, passed through the text field, and written
			// back to both. Typing on either one therefore keeps the other in step.
			HeroName = MyKeyboard.text;
			MyKeyboard.text = HeroName = GUI.TextField(new Rect(600, 116, 323, 52), HeroName);
			
			/* Clothings */
			if (GUI.Button(new Rect(721, 184, 82, 99), LeftArrow, GUIStyle.none)) {	// Suits
				// Each arrow changes the value before SetupPlayerSkin clamps it. Pressing left at
				// 0 gives -1, which the clamp turns back into 0.
				SuitValue--;
				SetupPlayerSkin();
			}
			if (GUI.Button(new Rect(845, 184, 75, 95), RightArrow, GUIStyle.none)) {
				SuitValue++;
				SetupPlayerSkin();
			}
				
			if (GUI.Button(new Rect(721, 285, 82, 99), LeftArrow, GUIStyle.none)) {	// Addons
				// Addons change only while the second suit (SuitValue 1) is chosen. With suit 0,
				// SetupPlayerSkin clears the addon flags in any case.
				if (SuitValue == 1) AddonsValue--;
				SetupPlayerSkin();
			}
			if (GUI.Button(new Rect(845, 285, 75, 95), RightArrow, GUIStyle.none)) {
				if (SuitValue == 1) AddonsValue++;
				SetupPlayerSkin();
			}
			
			/* Overall Head */
			if (GUI.Button(new Rect(669, 388, 82, 99), LeftArrow, GUIStyle.none)) {
				HeadValue--;
				SetupPlayerSkin();
			}
			if (GUI.Button(new Rect(793, 388, 75, 95), RightArrow, GUIStyle.none)) {
				HeadValue++;
				SetupPlayerSkin();
			}
			
			/* Head Addons */
			if (GUI.Button(new Rect(609, 493, 82, 99), LeftArrow, GUIStyle.none)) {	// Head - Extra
				// Head addons change only while head 0 is chosen; for any other head,
				// SetupPlayerSkin clears their flags.
				if (HeadValue == 0) HeadAddonsValue--;
				SetupPlayerSkin();
			}
			if (GUI.Button(new Rect(733, 493, 75, 95), RightArrow, GUIStyle.none)) {
				if (HeadValue == 0) HeadAddonsValue++;
				SetupPlayerSkin();
			}
			
			if (GUI.Button(new Rect(432, 594, 369, 166), PlayButton, GUIStyle.none)) {	// Play the game!
				// This starts a new game in the slot chosen before the hero screen was reached,
				// and it passes true so the slot's old keys are cleared.
				ContinueSlotClick(true);	
			}
			if (GUI.Button(new Rect(841, 639, 179, 123), BackArrow, GUIStyle.none)) {
				// The skin string is reset by SwitchMenu, but the four choice values and HeroName
				// are kept for the next visit.
				SlotSelected = 0;
				SwitchMenu("Title_Menu");
			}
		}
	}
	
	/** Play the Game methods **/
	public void SetupPlayerSkin() {
		// All twelve flags start at 0 on each call, so only the current choice values decide the
		// string.
		int chose_01 = 0;
		int chose_02 = 0;
		int chose_03 = 0;
		int chose_04 = 0;
		int chose_05 = 0;
		int chose_06 = 0;
		int chose_07 = 0;
		int chose_08 = 0;
		int chose_09 = 0;
		int chose_10 = 0;
		int chose_11 = 0;
		int chose_12 = 0;
		
		// The clamps write back to the fields, so a press past a limit is undone. For example,
		// HeadValue 3 is stored back as 2.
		if (SuitValue < 0) SuitValue = 0;
		if (SuitValue > 1) SuitValue = 1;
		
		if (AddonsValue < 0) AddonsValue = 0;
		if (AddonsValue > 3) AddonsValue = 3;
		
		if (HeadValue < 0) HeadValue = 0;
		if (HeadValue > 2) HeadValue = 2;
		
		if (HeadAddonsValue < 0) HeadAddonsValue = 0;
		if (HeadAddonsValue > 3) HeadAddonsValue = 3;
		
		// Exactly one of flags 02 and 11 is set, because SuitValue is clamped to 0 or 1.
		if (SuitValue == 0) chose_02 = 1; // Default Suit Model
		if (SuitValue == 1) chose_11 = 1; // Doctor Suit
		
		if (AddonsValue == 0) { chose_09 = 0; chose_10 = 0; } // Clothings skin style
		if (AddonsValue == 1) { chose_09 = 1; chose_10 = 0; }
		if (AddonsValue == 2) { chose_09 = 0; chose_10 = 1; }
		if (AddonsValue == 3) { chose_09 = 1; chose_10 = 1; }
		
		if (HeadValue == 0) chose_01 = 1; // Default Head Model
		if (HeadValue == 1) { chose_07 = 1; chose_01 = 0; chose_05 = 0; } // Default Head Model 2
		if (HeadValue == 2) { chose_05 = 1; chose_01 = 0; chose_07 = 0; } // Doctor Head Model
		
		if (HeadAddonsValue == 0) { chose_08 = 0; chose_06 = 0; chose_04 = 0; } // Head Addons
		if (HeadAddonsValue == 1) { chose_08 = 1; chose_06 = 0; chose_04 = 0; }
		if (HeadAddonsValue == 2) { chose_08 = 0; chose_06 = 1; chose_04 = 0; }
		if (HeadAddonsValue == 3) { chose_08 = 0; chose_06 = 0; chose_04 = 1; }
		
		// The first suit also turns on flags 03 and 12 and clears the addon flags 09 and 10. With
		// that suit, AddonsValue has no effect on the string.
		if (chose_02 == 1) {
			chose_03 = 1;
			chose_12 = 1;
			
			chose_11 = 0;
			chose_09 = 0;
			chose_10 = 0;
		}
		if (chose_11 == 1) {
			chose_02 = 0;
			chose_03 = 0;
			chose_12 = 0;
		}
		// Flag 01 is 0 only when HeadValue is 1 or 2, so the head addon flags count only with head
		// 0.
		if (chose_01 == 0) {
			chose_08 = 0;
			chose_06 = 0;
			chose_04 = 0;
		}
		
		// The flags are joined in the order 01, 02, 03, 12, 07, 05, 08, 06, 04, 11, 09, 10, not in
		// number order. With all values at 0 this gives "S111100000000", the string the hero
		// screen starts with. Suit 1, addons 2, head 0 and head addons 1 give "S100000100101".
		CurrentPlayerSkin = 
			"S" + chose_01 + chose_02 + chose_03
			+ chose_12 + chose_07 + chose_05
			+ chose_08 + chose_06 + chose_04
			+ chose_11 + chose_09 + chose_10;
	}
	
	/// <summary>
	/// The chosen slot is copied into AutoSaveGameScript's static fields, and the sub slot is
	/// always 1 here. All keys are built as "Slot" + slot + "sub" + sub + suffix, so slot 3 gives
	/// "Slot3sub1_Player_Name".
	/// </summary>
	public void ContinueSlotClick(bool IsNewGame) {
		AutoSaveGameScript.CurrentSaveSlot = SlotSelected;
		AutoSaveGameScript.SubSlot = 1;
		Debug.Log("Chosen Slot: " + AutoSaveGameScript.CurrentSaveSlot + "  sub: " + AutoSaveGameScript.SubSlot);
		
		if (IsNewGame) {
			// For a new game the slot's saved keys are deleted, and only the name and skin are
			// written back. The screenshot file is left on disk.
			PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_Pos_X");
			PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_Pos_Y");
			PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_Pos_Z");
			PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_Angle");
			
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
			
			// PlayTimeLeft to update the start time
			PlayerPrefs.DeleteKey("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_PlayTimeLeft");
			
			// Save player configurations
			PlayerPrefs.SetString("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_Name", HeroName);
			PlayerPrefs.SetString("Slot" + AutoSaveGameScript.CurrentSaveSlot + "sub" + AutoSaveGameScript.SubSlot + "_Player_Skin", CurrentPlayerSkin);
		}
		// The scene is loaded by name in both cases, once the static slot fields are set.
		Application.LoadLevel("RGPPlayerEngineScene");
	}
	
	/**	Main Menu **/
	public void EmptySlotClick() {
		// The slot is recorded here as well as in ContinueSlotClick, which sets it again from
		// SlotSelected when Play is pressed.
		AutoSaveGameScript.CurrentSaveSlot = SlotSelected;
		AutoSaveGameScript.SubSlot = 1;
		SwitchMenu("NewGame_MakeHero");
	}
	public void FullSlotClick() {
		// Only the screen changes here; the slot number stays in SlotSelected until Yes is
		// pressed.
		SwitchMenu("NewGame_Overwrite_Menu");
	}
	public void YesOverwriteSlotClick() {
		// With no slot chosen, Yes does nothing and the overwrite screen stays open.
		if (SlotSelected != 0) {
			AutoSaveGameScript.CurrentSaveSlot = SlotSelected;
			AutoSaveGameScript.SubSlot = 1;
			
			Debug.Log("RESAVE SLOT -- Chosen Slot: " + AutoSaveGameScript.CurrentSaveSlot + "  sub: " + AutoSaveGameScript.SubSlot);
			SwitchMenu("NewGame_MakeHero");
		}
	}
}
