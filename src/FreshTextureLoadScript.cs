using UnityEngine;
using System.Collections;

[System.Serializable]
public class FreshTextureLoadScript : MonoBehaviour {
	
	public string Mapurl = "http://updates.example/game/UpdateFiles/MainMenu/MainMenuBuild_BIOS.jpg";
	public bool NeedLoad;
	
	/// <summary>
	/// Awake runs once, so setting NeedLoad after that has no effect.
	/// </summary>
	public void Awake () {
		if(NeedLoad) StartCoroutine(LoadFreshTexture());
	}
	
	public IEnumerator LoadFreshTexture () {
	Debug.Log(gameObject.name+" :: Try Load : "+Mapurl);
    WWW streamMapImage = new WWW(Mapurl);
    // The coroutine pauses here until the download finishes or fails.
    yield return streamMapImage;
    
    if( streamMapImage.error == null && streamMapImage.size > 10689 ) //10689 is a pink_x default WWW texture weight.
      {
       GetComponent<Renderer>().material.mainTexture = streamMapImage.texture;
       // Trilinear filtering and anisoLevel 9 are applied to the newly assigned texture.
       GetComponent<Renderer>().material.mainTexture.filterMode = FilterMode.Trilinear;
	   GetComponent<Renderer>().material.mainTexture.anisoLevel = 9;
	   Debug.Log(gameObject.name+" :: LOADED OK : "+Mapurl);
      }
      else
      {
       Debug.Log(gameObject.name+" :: CAN NOT LOAD : "+Mapurl);
      }
    
	}
}
