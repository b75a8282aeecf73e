/*
 * Shows one save slot on the title menu. At Start it reads the slot's PlayerPrefs marker, and for
 * either of two known values it loads a cached screenshot onto the renderer and shows the stored
 * play time; otherwise the slot is marked empty. A click writes the slot number and sub-slot 1
 * into AutoSaveGameScript's static fields, then asks the menu holder to begin, overwrite or load,
 * depending on the holder's current menu and on whether the slot is empty.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SlotBoxScript : MonoBehaviour {
	private bool ButtonHolded;
	public GameObject MenuHolder;
	public int SlotNum;
	public bool IsSlotEmpty;
	private Texture2D ThisSlotPic;
	private string ThisSlotPlayTimeText;
	public TextMesh SlotText;
	public SlotBoxScript() {
		IsSlotEmpty = true;
		ThisSlotPlayTimeText = "may be 2 days 18 hours 15 minutes 33 seconds";
	}
	public virtual void Start() {
		SlotText.text = string.Empty;
		// Keys are built from SlotNum, so slot 2 reads "Slot2sub1_SlotIsGen2".
		if (PlayerPrefs.GetString("Slot" + SlotNum + "sub1_SlotIsGen2") == "It'sNewGame" || PlayerPrefs.GetString("Slot" + SlotNum + "sub1_SlotIsGen2") == "It'sContinue") {
			IsSlotEmpty = false;
			string filePictureName = Application.persistentDataPath + "/" + "Slot" + SlotNum + "sub1_ScreenPic.bin";
			ThisSlotPic = new Texture2D(360, 270, TextureFormat.RGB24, false);
			object slotPicBytes = SaveLoad.LoadFile(filePictureName);
			if (slotPicBytes != null) {
				ThisSlotPic.LoadImage((byte[])slotPicBytes);
				ThisSlotPlayTimeText = _Seconds.toString(PlayerPrefs.GetInt("Slot" + SlotNum + "sub1_PlayTimeLeft"));
				SlotText.text = "PlayTime: " + ThisSlotPlayTimeText;
				Debug.Log("Slot " + SlotNum + " loaded values OK ");
				GetComponent<Renderer>().material.mainTexture = ThisSlotPic;
				GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, 1);
				GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0, 0);
			} else {
				Debug.Log("Slot " + SlotNum + " data corrupted! ");
				// A slot whose marker is set but whose picture file is missing counts as empty, so
				// in NewGame it starts a game without the overwrite prompt.
				IsSlotEmpty = true;
			}
		} else {
			IsSlotEmpty = true;
			Debug.Log("Slot " + SlotNum + " is empty ");
		}
	}
	public virtual void FingerTouch() {
		// The flag is flipped on here and flipped back at the end of the branch, so it is false
		// again between clicks.
		ButtonHolded = InverBoolean(ButtonHolded);
		if (ButtonHolded) {
			Debug.Log("Slot Click: " + SlotNum);
			AutoSaveGameScript.CurrentSaveSlot = SlotNum;
			AutoSaveGameScript.SubSlot = 1;
			Debug.Log("Chosen Slot: " + AutoSaveGameScript.CurrentSaveSlot + "  sub: " + AutoSaveGameScript.SubSlot);
			if (MenuHolder.GetComponent<TitleMenuScript>().CurrentMenu == "NewGame") if (IsSlotEmpty) MenuHolder.SendMessage("BeginNewGame", SendMessageOptions.DontRequireReceiver); else MenuHolder.SendMessage("SwitchTo_Folder_SlotOverWrite", SendMessageOptions.DontRequireReceiver);
			if (MenuHolder.GetComponent<TitleMenuScript>().CurrentMenu == "Continue" && !IsSlotEmpty) MenuHolder.SendMessage("LoadGame", SendMessageOptions.DontRequireReceiver);
			ButtonHolded = InverBoolean(ButtonHolded);
		}
	}
	public virtual void OnMouseDown() { FingerTouch(); }
	public virtual bool InverBoolean(bool SomeBoolean) {
		return !SomeBoolean;
	}
}
