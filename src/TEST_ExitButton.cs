/*
 * Quits the application when the Escape key is released.
 */
using UnityEngine;

[System.Serializable]
public class TEST_ExitButton : MonoBehaviour {
	public virtual void Update() {
		if (Input.GetKeyUp(KeyCode.Escape)) Application.Quit();
	}
}
