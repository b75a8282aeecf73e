using System.Collections;
using UnityEngine;

public class MenuItemButtonScript : MonoBehaviour {

	private bool ButtonHolded = false;
	public GameObject TargetObject;
	public string NeedSessage = "<NoMessage>";

	/// <summary>
	/// A touch sets the hold flag and sends the message; the flag clears one second later, and
	/// repeat touches in that window do nothing.
	/// </summary>
	public IEnumerator FingerTouch() {
		if(ButtonHolded) yield break;
		ButtonHolded = InverBoolean(ButtonHolded);
		if(ButtonHolded) {
			TargetObject.SendMessage(NeedSessage, SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(1.0f);
			ButtonHolded = InverBoolean(ButtonHolded);
		}
	}

	public void OnMouseDown() { StartCoroutine(FingerTouch()); }

	public bool InverBoolean(bool SomeBoolean) {
		// Returns the negation of the argument.
		return !SomeBoolean;
	}
}
