/*
 * Downloads an image from CurrentMapPicUrl in a coroutine, re-encodes it as PNG and caches it
 * under the persistent data path, then reports to the loader host found by object name and
 * destroys its own game object. The host's PrefabCreated count drops by one whether the download
 * works or fails, and a failure also sets its error flag and status text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SeparateStreamLoadAndSave : MonoBehaviour {
	public string CurrentMapPicUrl;
	public string LevelName;
	public string LevelBoxSide;
	public int MapNum;
	public LoadMapPicFromServerScript LoaderHost;
	public SeparateStreamLoadAndSave() {
		CurrentMapPicUrl = string.Empty;
		LevelName = string.Empty;
		LevelBoxSide = string.Empty;
		MapNum = -1;
	}
	public virtual IEnumerator StartAStream() {
		Debug.Log(" :::: Stream Started " + gameObject.name);
		WWW streamCurMapPicImage = new WWW(CurrentMapPicUrl);
		Debug.Log(" :::: Stream get : " + CurrentMapPicUrl);
		yield return streamCurMapPicImage;
		Debug.Log(" :::: Stream prepared : " + CurrentMapPicUrl);
		LoaderHost = GameObject.Find("_MapPicLoader_").GetComponent<LoadMapPicFromServerScript>();
		// A download counts as good only with no error and more than 10689 bytes, so any smaller
		// response takes the failure branch.
		if (streamCurMapPicImage.error == null && streamCurMapPicImage.size > 10689) {
			Debug.Log("Load MapPic done :: " + gameObject.name + " :: Save It To Disk");
			byte[] bytes = streamCurMapPicImage.texture.EncodeToPNG();
			// Side and number join with no separator: LevelName "Forest", LevelBoxSide "A" and
			// MapNum 3 give "gen2_Forest_A3_MapPic.bin".
			string filePictureName = Application.persistentDataPath + "/" + "gen2_" + LevelName + "_" + LevelBoxSide + MapNum + "_MapPic.bin";
			SaveLoad.SaveFile(filePictureName, bytes);
			Debug.Log("--MAP PIC SAVED TO CACHE-- :" + filePictureName);
			if (LoaderHost) LoaderHost.PrefabCreated = LoaderHost.PrefabCreated - 1;
			StartCoroutine(DeleteThis());
		} else {
			Debug.Log("Load MapPic fail.");
			// The host was looked up before the branch, so it hears of a failure too.
			if (LoaderHost) {
				LoaderHost.WasLoadError = true;
				LoaderHost.LoadingStatusText.text = "Can't load MapFile. Please check your Internet connection and try again later";
				LoaderHost.PrefabCreated = LoaderHost.PrefabCreated - 1;
			}
			StartCoroutine(DeleteThis());
		}
	}
	public virtual IEnumerator DeleteThis() {
		yield return new WaitForSeconds(0.2f);
		Object.Destroy(gameObject);
	}
}
