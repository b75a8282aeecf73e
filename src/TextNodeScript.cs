/*
 * Each physics step, TextLabel shows eight fresh random digits; integer Range excludes its upper
 * bound, so each digit runs 0 to 8.
 */
using UnityEngine;

public class TextNodeScript : MonoBehaviour {
	
	public TextMesh TextLabel;

	public void FixedUpdate () {
		TextLabel.text = ""+Random.RandomRange(0, 9)+""+Random.RandomRange(0, 9)+""+Random.RandomRange(0, 9)+""+Random.RandomRange(0, 9)+""+Random.RandomRange(0, 9)+""+Random.RandomRange(0, 9)+""+Random.RandomRange(0, 9)+""+Random.RandomRange(0, 9);
	}
}
