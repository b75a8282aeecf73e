/*
 * Each physics step shifts the object along world x and wraps it to the opposite bound when it
 * leaves MinX..MaxX.
 */
using UnityEngine;

public class MoveLeftRight : MonoBehaviour {
	
	public float MinX = -50;
	public float MaxX = 80;
	public float XSpeed = -1;
	
	public void FixedUpdate () {
		Vector3 position = transform.position;
		// XSpeed is units per physics step, not per second.
		position.x += XSpeed;
		transform.position = position;
		if (transform.position.x < MinX) {
			position = transform.position;
			position.x = MaxX;
			transform.position = position;
		}
		if (transform.position.x > MaxX) {
			position = transform.position;
			position.x = MinX;
			transform.position = position;
		}
	}
}
