/*
 * On Awake, replaces the text of the TextMesh on the same object with a fixed multi-line version
 * and credits block.
 */
using UnityEngine;

public class SetAboutTextScript : MonoBehaviour {
	
	public void Awake () {
		// Paired newlines leave blank lines between sections.
		GetComponent<TextMesh>().text = "Version 1.05" + "\n" + "\n" + "Credits:" + "\n" + "idea, programming, modeling, texturing... by" + "\n" + "Sample Author aka GameDev" + "\n" + "\n" + "Fonts by Jordan Example" + "\n" + "http://fonts.example" + "\n" + "\n" + "Level music by Sam Composer" + "\n" + "http://music.example/music/" + "\n" + "\n" + "Have a question ? Mail here: contact@author.example";
	}

}
