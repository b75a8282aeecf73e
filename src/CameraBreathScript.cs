/*
 * Makes this object sway by moving its local rotation and position along six independent sine
 * waves around the values captured in Start. Each phase is an angle in degrees that grows at its
 * own speed and wraps at 360. The constant 0.017453277 converts it to radians for Mathf.Sin.
 */
using UnityEngine;

[System.Serializable]
public class CameraBreathScript : MonoBehaviour {

	/// <summary>
	/// Sets the starting phase of the three rotation waves only. The position phases start at 0.
	/// </summary>
	public float TimeOffset;
 
	/// <summary>
	/// These rotation bases and the position bases below are read once in Start. Every offset is
	/// added to them, so the offsets never pile up.
	/// </summary>
	float rX;
	float rY;
	float rZ;
	/// <summary>
	/// The ar* values are amplitudes in degrees and the rs* values are phase speeds in degrees per
	/// second. With rsX 15, one X cycle takes 24 seconds and swings by ±1.5 degrees.
	/// </summary>
	public float arX = 1.5f;
	public float arY = 1.0f;
	public float arZ;
	public float rsX = 15;
	public float rsY = 10;
	public float rsZ = 10;
	float rPhaseX;
	float rPhaseY;
	float rPhaseZ;
	 
	float mX;
	float mY;
	float mZ;
	/// <summary>
	/// The am* values are amplitudes in local units. With amZ 7 and msZ 4.5, the Z position swings
	/// by ±7 over an 80-second cycle.
	/// </summary>
	public float amX = 3.0f;
	public float amY = 1.5f;
	public float amZ = 7;
	public float msX = 8;
	public float msY = 6;
	public float msZ = 4.5f;
	float mPhaseX;
	float mPhaseY;
	float mPhaseZ;
	 
	// Use this for initialization
	public void Start () {
	
		
		rPhaseX = TimeOffset;
		rPhaseY = TimeOffset;
		rPhaseZ = TimeOffset;
		rX = this.transform.localRotation.eulerAngles.x;
		rY = this.transform.localRotation.eulerAngles.y;
		rZ = this.transform.localRotation.eulerAngles.z;
	 
		mX = this.transform.localPosition.x;
		mY = this.transform.localPosition.y;
		mZ = this.transform.localPosition.z;
		
	}
	
	// Update is called once per frame
	public void Update () {
		rPhaseX += Time.deltaTime * rsX;
		// Only one 360 is subtracted. This keeps the phase in range as long as a single frame adds
		// less than 360 degrees.
		if (rPhaseX >= 360) rPhaseX -= 360;
 
  // Apply phased offset to original values
		float _rX = rX + arX * Mathf.Sin(rPhaseX * 0.017453277f);
 
 
  // Compute X- rotation
		Quaternion _r = this.transform.localRotation;
		// Each axis is written back through eulerAngles separately, replacing one component and
		// keeping the other two.
		Vector3 _ri = _r.eulerAngles;
		_ri.x = _rX;
		_r.eulerAngles = _ri;
		this.transform.localRotation = _r;
 
 
 
		rPhaseY += Time.deltaTime * rsY;
		if (rPhaseY >= 360) rPhaseY -= 360;
		float _rY = rY + arY * Mathf.Sin(rPhaseY * 0.017453277f);
 
 
		_r = this.transform.localRotation;
		_ri = _r.eulerAngles;
		_ri.y = _rY;
		_r.eulerAngles = _ri;
		this.transform.localRotation = _r;
 
 
 
		rPhaseZ += Time.deltaTime * rsZ;
		if (rPhaseZ >= 360) rPhaseZ -= 360;
		float _rZ = rZ + arZ * Mathf.Sin(rPhaseZ * 0.017453277f);
 
 
		_r = this.transform.localRotation;
		_ri = _r.eulerAngles;
		_ri.z = _rZ;
		_r.eulerAngles = _ri;
		this.transform.localRotation = _r;
 
 
		// The position waves use their own phases and speeds, so they drift out of step with the
		// rotation waves.
		mPhaseX += Time.deltaTime * msX;
		if (mPhaseX >= 360) mPhaseX -= 360;
		float _mX = mX + amX * Mathf.Sin(mPhaseX * 0.017453277f);
		Vector3 _m = this.transform.localPosition;
		_m.x = _mX;
		this.transform.localPosition = _m;
 
 
		mPhaseY += Time.deltaTime * msY;
		if (mPhaseY >= 360) mPhaseY -= 360;
		float _mY = mY + amY * Mathf.Sin(mPhaseY * 0.017453277f);
		_m = this.transform.localPosition;
		_m.y = _mY;
		this.transform.localPosition = _m;
 
 
		mPhaseZ += Time.deltaTime * msZ;
		if (mPhaseZ >= 360) mPhaseZ -= 360;
		float _mZ = mZ + amZ * Mathf.Sin(mPhaseZ * 0.017453277f);
		_m = this.transform.localPosition;
		_m.z = _mZ;
		this.transform.localPosition = _m;
		
	}
}
