using System.Collections;
using UnityEngine;

public class MenuItemButtonScript : MonoBehaviour {

	private bool ButtonHolded = false;
	public GameObject TargetObject;
	public string NeedSessage = "<NoMessage>";

	/// <summary>
	/// Each touch toggles the hold flag; only the touch that sets it sends the message, and the
	/// flag clears one second later, so repeat touches in that window do nothing.
	/// </summary>
	public IEnumerator FingerTouch() {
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
		return (SomeBoolean)? (1==0) : (1==1);
	}
}
