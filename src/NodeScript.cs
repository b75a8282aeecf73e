/*
 * Moves this node each physics step between its start point, saved under RootP0 in Start, and
 * EndPos, blended by SphereBoxDATA.Phase; the scene view shows a green line to EndPos.
 */
using UnityEngine;

public class NodeScript : MonoBehaviour {

	public SphereBoxScript SphereBoxDATA;

	private Color PathColor = Color.green;
	public Transform RootP0;
	public GameObject EndPos;
	private GameObject StartPos;
	private bool PosSet;

	public void OnDrawGizmos() {
		if(EndPos) {
			Debug.DrawLine(transform.position, EndPos.transform.position, PathColor);
		}
	}

	public void Start () {
		StartPos = new GameObject();
		StartPos.transform.parent = RootP0.transform;
		StartPos.transform.localPosition = transform.localPosition;
		PosSet = true;
	}

	/// <summary>
	/// Phase 0.25 gives 75% of the start plus 25% of EndPos, mixing local positions.
	/// </summary>
	public void FixedUpdate () {
		if(PosSet)
			transform.localPosition = StartPos.transform.localPosition * (1 - SphereBoxDATA.Phase) + EndPos.transform.localPosition * (SphereBoxDATA.Phase);
	}

	public void GoToBox() {
	}

	public void GoToSphere() {
	}
}
