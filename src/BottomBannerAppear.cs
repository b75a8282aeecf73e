/*
 * Slides this object's local y upward at 0.3 units per second from Start until it reaches -0.964.
 * Setting NeedToHide slides it down to -1.53. Each flag clears itself at its limit, and if both
 * are set, the two moves cancel out each frame.
 */
using UnityEngine;

[System.Serializable]
public class BottomBannerAppear : MonoBehaviour {
	
	public bool NeedToApear; 
	public bool NeedToHide; 
	
	public bool NeedToShowTimer; 
	public float ShowTimer = 10; 

	public void Start () 
	{
		NeedToApear = true;
	}
	
	public void Update () 
	{
		if(NeedToApear) 
		{
		   Vector3 pos = transform.localPosition;
		   pos.y = transform.localPosition.y + 0.3f*Time.deltaTime;
		   transform.localPosition = pos;
			// Clamps to the limit so an overshoot is removed. Rising from -1.53 covers 0.566
			// units, which takes about 1.9 seconds.
			if(transform.localPosition.y >= -0.964f)
			{
				pos = transform.localPosition;
				pos.y = -0.964f;
				transform.localPosition = pos;
				NeedToApear = false;
			}
		}
		
		
		if(NeedToHide) 
		{
		   Vector3 pos = transform.localPosition;
		   pos.y = transform.localPosition.y - 0.3f*Time.deltaTime;
		   transform.localPosition = pos;
			if(transform.localPosition.y <= -1.53f)
			{
				pos = transform.localPosition;
				pos.y = -1.53f;
				transform.localPosition = pos;
				NeedToHide = false;
			}
		}
		
		
		
	}
	
}
