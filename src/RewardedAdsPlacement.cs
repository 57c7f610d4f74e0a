/*
 * Plays a rewarded ad once the placement is ready, pausing Game during playback and adding
 * nbRishaToEarn to the saved "Risha" total only when the ad finishes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Monetization;

public class RewardedAdsPlacement : MonoBehaviour {
    public int nbRishaToEarn;
    public string placementId = "EARNRISHA";

    public void ShowAd() {
        StartCoroutine(WaitForAd());
    }

    IEnumerator WaitForAd() {
        // Checks once per frame with no timeout; each ShowAd call starts its own waiting
        // coroutine.
        while (!Monetization.IsReady(placementId)) {
            yield return null;
        }

        ShowAdPlacementContent ad = Monetization.GetPlacementContent(placementId) as ShowAdPlacementContent;

        if (ad != null) {
            GetComponent<Game>().run = false;
            ad.Show((result) => AdFinished(result));
        }
    }

    private void AdFinished(ShowResult result) {
        if (result == ShowResult.Finished) {
            PlayerPrefs.SetInt("Risha", PlayerPrefs.GetInt("Risha") + nbRishaToEarn);
        }

        GetComponent<Game>().run = true;
    }
}
