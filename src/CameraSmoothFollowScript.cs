/*
 * Each frame, moves this object a fraction of the way toward PlayerObject on every axis, with t =
 * deltaTime × 1.2. At 60 fps that is 2% of the remaining gap per frame. PlayerObject must be
 * assigned.
 */
using UnityEngine;

[System.Serializable]
public class CameraSmoothFollowScript : MonoBehaviour {
	
	public GameObject PlayerObject;
	
	public void Update () 
	{
		Vector3 pos = transform.position;
		pos.x = Mathf.Lerp(transform.position.x, PlayerObject.transform.position.x, Time.deltaTime * 1.2f);
		transform.position = pos;
		pos = transform.position;
 		pos.y = Mathf.Lerp(transform.position.y, PlayerObject.transform.position.y, Time.deltaTime * 1.2f);
		transform.position = pos;
		pos = transform.position;
 		pos.z = Mathf.Lerp(transform.position.z, PlayerObject.transform.position.z, Time.deltaTime * 1.2f);
		transform.position = pos;
	}
}
