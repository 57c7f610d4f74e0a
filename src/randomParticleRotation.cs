/*
 * On each enable, adds a random 0 to 360 degree turn about each axis whose flag is set, on top of
 * the current local rotation.
 */
using UnityEngine;

public class randomParticleRotation : MonoBehaviour {

	public bool x,y,z;

	void OnEnable() {
		if(x)
		transform.localEulerAngles += new Vector3(Random.value * 360, 0,0);
		if(y)
		transform.localEulerAngles += new Vector3(0, Random.value * 360, 0);
		if(z)
		transform.localEulerAngles += new Vector3(0, 0, Random.value * 360);
	}

}
