/*
 * Acts as a one-shot trigger. Once the Player-tagged object passes this object's x position, it
 * spawns a companion at this spot at depth 150, turned 90 degrees about y. It then tells Game to
 * count it and destroys itself.
 */
using UnityEngine;

public class SpawnCompagnon : MonoBehaviour {

	public GameObject compagnonPrefab;
	public GameObject player;
	private Game g;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		g = GameObject.Find ("Game").GetComponent<Game> ();
	}
	
	// Update is called once per frame
	void Update () {
		// The player may not exist yet at Start, so it is looked up again each frame until found.
		if(player == null)
		{
			player = GameObject.FindGameObjectWithTag ("Player");
			if(player == null)
				return;
		}

		if(player.transform.position.x > gameObject.transform.position.x)
		{
			Vector3 c = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,150.0f);
			GameObject compagnon = Instantiate(compagnonPrefab,c,Quaternion.identity);
			compagnon.transform.localEulerAngles = new Vector3(0,90,0);
			g.AddCompagnon();

			// Destroying the trigger keeps it from spawning again on later frames.
			Destroy(gameObject);
		}

	}
}
