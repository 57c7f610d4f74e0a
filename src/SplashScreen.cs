/*
 * Runs the splash sequence: after 2 seconds it sets the animator's out flag. Once the fadeoutlogo
 * state is reached, it loads scene index 1 one second later.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour
{
	public Animator anim;
	private bool load=false;

	void Start ()
	{
		StartCoroutine(wait(2.0f));
	}

	void Update(){
		if (!load) {
			if (anim.GetCurrentAnimatorStateInfo (0).IsName ("fadeoutlogo")) {
				StartCoroutine(waitFinished(1.0f));
				// The flag keeps the load coroutine from being started again on every frame the
				// fade state stays current.
				load = true;
			}
		}
	}

	IEnumerator wait(float s){
		yield return new WaitForSeconds (s);
		anim.SetBool ("out", true); 
	}

	IEnumerator waitFinished(float s){
		yield return new WaitForSeconds (s);
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync (1);
	}


}
