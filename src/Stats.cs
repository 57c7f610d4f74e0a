using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class Stats : MonoBehaviour, IPointerDownHandler {

	public GameObject achievPanel;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}


	public void OnPointerDown (PointerEventData eventData)
	{
		// Each press shows the panel and reloads its data, even if it is already open.
		achievPanel.SetActive (true);
		achievPanel.GetComponent<AchievementPanel> ().LoadData();
	}
}
