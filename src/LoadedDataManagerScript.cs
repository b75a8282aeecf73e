/*
 * Logs the active save slot, sub-slot and box side on wake, and answers each data sender by
 * logging it and sending back DataConfirm.
 */
using UnityEngine;

public class LoadedDataManagerScript : MonoBehaviour {

	public void Awake() {
		Debug.Log("CurrentSaveSlot: " + AutoSaveGameScript.CurrentSaveSlot + "  SubSlot: " + AutoSaveGameScript.SubSlot + "  BoxSide: " + AutoSaveGameScript.BoxSide);
	}

	public void DataArrived(GameObject DataSender) {
		Debug.Log("New data arrived from " + DataSender.name);
		DataSender.SendMessage("DataConfirm", SendMessageOptions.DontRequireReceiver);
	}
}
