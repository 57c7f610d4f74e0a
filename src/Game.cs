/*
 * Holds the play switch that Movement reads, measures the player's x distance from where Start
 * found it, counts met companions in PlayerPrefs and opens the shop panel.
 */
using UnityEngine;

public class Game : MonoBehaviour {

	public bool run = true;
	public GameObject shopPanel;
	private GameObject player;
	private float xStart;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		xStart = player.transform.position.x;
	}

	public float CalculateDistance () {
		return player.transform.position.x - xStart;
	}

	public void AddCompagnon () {
		PlayerPrefs.SetInt ("Compagnon", PlayerPrefs.GetInt ("Compagnon") + 1);
	}

	public void OpenShop () {
		shopPanel.SetActive (true);
	}
}
