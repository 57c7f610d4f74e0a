using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Monetization;

public class UnityAdsPlacement : MonoBehaviour
{
	#if UNITY_ADS
	/// <summary>
	/// Placement id for ad.
	/// </summary>
	public string placementId = "DEAD";

	/// <summary>
	/// Shows the ad.
	/// </summary>
	public void ShowAd ()
	{
		StartCoroutine (ShowAdWhenReady ());
	}

	IEnumerator ShowAdWhenReady ()
	{
		while (!Monetization.IsReady (placementId)) {
			yield return new WaitForSeconds (0.25f);
		}

		ShowAdPlacementContent ad = Monetization.GetPlacementContent (placementId) as ShowAdPlacementContent;

		if (ad != null) {
			GetComponent<Game>().run=false;
			ad.Show (AdFinished);
		}

	}

	void AdFinished(ShowResult result){
		GetComponent<Game>().run=true;
	}

	#endif
}
