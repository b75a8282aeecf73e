/*
 * Moves the object along world x at 2 units/s, jumping back 66 units at 82 so it loops over
 * roughly 16 to 82.
 */
using UnityEngine;

public class GridCapMove : MonoBehaviour {

	public void Update () {
		Vector3 position = transform.position;
		position.x += Time.deltaTime*2;
		transform.position = position;
		if (transform.position.x >= 82) {
			position = transform.position;
			position.x -= 66;
			transform.position = position;
		}
	}
}
