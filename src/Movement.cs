using UnityEngine;

public class Movement : MonoBehaviour {

	public Vector3 direction;
	private Game g;

	// Use this for initialization
	void Start () {
		g = GameObject.Find ("Game").GetComponent<Game> ();
	}

	// Update is called once per frame
	void Update () {
		if (g.run)
			transform.position += direction * Time.deltaTime;
	}
}
