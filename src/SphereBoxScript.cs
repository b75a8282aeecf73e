/*
 * Phase swings smoothly between 0 and 1, recomputed each physics step.
 */
using UnityEngine;

[System.Serializable]
public class SphereBoxScript : MonoBehaviour {
	public float Phase;
	public virtual void FixedUpdate() {
		Phase = 0.5f * Mathf.Sin(Time.time / .75f) + 0.5f;
	}
}
