/*
 * After Awake, grows the object's uniform scale by one unit per second up to exactly 1; once
 * NeedToDestroy is called, it shrinks at the same rate to 0.01 and destroys the GameObject.
 */
using UnityEngine;

public class BlockApearScript : MonoBehaviour {
	bool ShowApearAnimation;
	bool ShowDestroyAnimation;
	
	public void Awake () {
		ShowApearAnimation = true;
	}

	public void Update () {
		if (ShowApearAnimation == true)
		{
			Vector3 scale = transform.localScale;
			scale.x += 1* Time.deltaTime;
			scale.y = scale.x;
			scale.z = scale.x;
			transform.localScale = scale;
			if (transform.localScale.x >= 1)
			{
				ShowApearAnimation = false;
				transform.localScale = new Vector3(1, 1, 1);
			}
		}
		else if (ShowDestroyAnimation == true)
		{
			// Shrinking only runs once growing has finished, since this branch is the else of the
			// appear check, so an early destroy request waits.
			Vector3 scale = transform.localScale;
			scale.x -= 1* Time.deltaTime;
			scale.y = scale.x;
			scale.z = scale.x;
			transform.localScale = scale;
			if (transform.localScale.x <= 0.01f)
			{
				ShowDestroyAnimation = false;
				transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
				Destroy(gameObject);
			}
		}
	}

	public void NeedToDestroy () {
		ShowDestroyAnimation = true;
	}

}
