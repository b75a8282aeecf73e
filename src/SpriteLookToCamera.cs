/*
 * Turns the object each frame to face a camera, using the MainCamera-tagged object when none is
 * assigned.
 */
using UnityEngine;

[System.Serializable]
public class SpriteLookToCamera : MonoBehaviour {
	public Transform CameraBody;
	public virtual void Start() {
		if (!CameraBody) CameraBody = GameObject.FindGameObjectWithTag("MainCamera").transform;
	}
	public virtual void Update() {
		Vector3 targetDirection = CameraBody.position - transform.position;
		Quaternion lookAtRotation = Quaternion.LookRotation(targetDirection);
		transform.rotation = lookAtRotation;
	}
}
