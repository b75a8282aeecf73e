/*
 * A click stores this object's slot, with sub-slot 1, in shared save state, logs it and loads the
 * player scene.
 */
using UnityEngine;

public class NewGameItemClick : MonoBehaviour {

	public int SettingSlot = 1;

	public void OnMouseDown () {
		AutoSaveGameScript.CurrentSaveSlot = SettingSlot;
		AutoSaveGameScript.SubSlot = 1;
		
		print("Chosen Slot: " + AutoSaveGameScript.CurrentSaveSlot + "  sub: " + AutoSaveGameScript.SubSlot);
		
		Application.LoadLevel("RGPPlayerEngineScene");
	}
}
