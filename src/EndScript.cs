/*
 * Defines an empty editor gizmo callback, so the component adds no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class EndScript : MonoBehaviour {
	
	public void OnDrawGizmos () {
		
	}
}
