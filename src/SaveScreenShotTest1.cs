using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[Serializable]
public class SaveScreenShotTest1 : MonoBehaviour
{
	/// <summary>
	/// Waits two seconds so the screen has drawn, then for the end of a frame, the one point where
	/// the screen can be read; stores the snapshot as PNG bytes, then loads the same file onto a cube.
	/// </summary>
	public virtual IEnumerator Start()
	{
		GameObject.Find("SpeedInfoText").GetComponent<GUIText>().text = "SAVING !!! ";
		yield return new WaitForSeconds(2);
		yield return new WaitForEndOfFrame();
		
		Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		// ReadPixels copies from the current render target; Apply sends the pixels to the GPU copy
		// before scaling.
		tex.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0, false);
        tex.Apply();
		
		_TextureScaleScript.Bilinear(tex, 128, 128);

		byte[] bytes = tex.EncodeToPNG();

		string fileName = Application.persistentDataPath + "/" + "Slot1ScreenPic.bin";
		
		SaveLoad.SaveFile(fileName, bytes);
		
		Destroy (tex);
		GameObject.Find("SpeedInfoText").GetComponent<GUIText>().text = "SP: " + fileName;
		yield return new WaitForSeconds(2);
		
		GameObject.Find("SpeedInfoText").GetComponent<GUIText>().text = "Try Load";
		
		// LoadImage resizes the texture to the stored image, so the 128 size here is only a first
		// value.
		Texture2D loadtex = new Texture2D(128, 128, TextureFormat.RGB24, false);
		loadtex.LoadImage((byte[])SaveLoad.LoadFile(fileName));
		GameObject.Find("ScreenCube").GetComponent<Renderer>().material.mainTexture = loadtex;

	}
	
}
