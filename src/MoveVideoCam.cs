/*
 * Each frame, moves the Shtativ transform along world axes for every direction flag that is set;
 * the flags are independent, so several apply together and opposite pairs cancel. Shtativ must be
 * assigned before Update runs.
 */
using UnityEngine;

public class MoveVideoCam : MonoBehaviour {
	
	/// <summary>
	/// This is the transform that moves; the script's own transform is never touched.
	/// </summary>
	public Transform Shtativ;
	
	public bool MoveRight;
	public bool FlyUp;
	public bool MoveUp;
	public bool MoveLeft;
	public bool FlyDown;
	public bool MoveDown;
	public float MoveUpDownSpeed = 1;
	public float MoveLeftRightSpeed = 1;
	public float FlySpeed = 0.5f;

	public void Update () {
		Vector3 position;
		// Each flag reads and writes Shtativ.position on its own, so later moves build on earlier
		// ones in the same frame.
		if (MoveRight == true){
			position = Shtativ.position;
			// x moves at MoveLeftRightSpeed, z at MoveUpDownSpeed and y at FlySpeed.
			position.x += Time.deltaTime*MoveLeftRightSpeed;
			Shtativ.position = position;
		}
		if (FlyUp == true){
			position = Shtativ.position;
			position.y += Time.deltaTime*FlySpeed;
			Shtativ.position = position;
		}
		if (MoveUp == true){
			position = Shtativ.position;
			position.z += Time.deltaTime*MoveUpDownSpeed;
			Shtativ.position = position;
		}
		if (MoveLeft == true){
			position = Shtativ.position;
			position.x -= Time.deltaTime*MoveLeftRightSpeed;
			Shtativ.position = position;
		}
		if (FlyDown == true){
			position = Shtativ.position;
			position.y -= Time.deltaTime*FlySpeed;
			Shtativ.position = position;
		}
		if (MoveDown == true){
			position = Shtativ.position;
			position.z -= Time.deltaTime*MoveUpDownSpeed;
			Shtativ.position = position;
		}
		
	}
}
