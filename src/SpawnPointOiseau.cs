/*
 * Spawns a rotated prefab 300 units to this object's right, at a random height offset and depth
 * 150, at roughly every delay seconds.
 */
using UnityEngine;

public class SpawnPointOiseau : MonoBehaviour {
	public GameObject prefab;
	public float delay;
	private float counter;

	void Start () { 

	}

	// Update is called once per frame
	void Update () {
		counter+=Time.deltaTime;	
		// The threshold is redrawn each frame between half and one and a half times delay, e.g. 2
		// to 6 seconds for delay 4.
		if(counter>=(delay+Random.Range(-delay/2,delay/2))){
			Vector3 v = transform.position+transform.right*300.0f;
			v = new Vector3(v.x,v.y+Random.Range(-100,100),150.0f);
			GameObject bird = Instantiate(prefab,v, Quaternion.identity);
			bird.transform.localEulerAngles = new Vector3(0,-90,0);
			counter=0.0f;
		}
	}
}
