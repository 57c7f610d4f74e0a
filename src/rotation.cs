/*
 * Spins the object by the x, y and z degree steps about 60 times a second, from Start until it is
 * disabled or clickOff runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class rotation : MonoBehaviour {

	public float xRotation,yRotation, zRotation;
	
	void Start()
	{
		InvokeRepeating("rotate", 0.0f, 0.0167f);


	}

	void OnDisable(){
		CancelInvoke();
	}

	public void clickOn(){
		// Cancelling first keeps repeated clickOn calls from stacking several rotate loops.
		CancelInvoke();
		InvokeRepeating("rotate", 0.0f, 0.0167f);
	}

	public void clickOff(){
		CancelInvoke();
	}

	void rotate(){
		transform.localEulerAngles += new Vector3(xRotation, yRotation, zRotation);
	}
}
