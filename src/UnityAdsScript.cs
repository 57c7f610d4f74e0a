using UnityEngine;
using UnityEngine.Monetization;

public class UnityAdsScript : MonoBehaviour
{
	#if UNITY_ADS
	private string gameId = "YOUR_GAME_ID";
	/// <summary>
	/// Test mode turned on ?
	/// </summary>
	private bool testMode = false;
	
	void Start ()
	{
		#if UNITY_ANDROID || UNITY_IOS
		Monetization.Initialize (gameId, testMode);
		#endif
	}

	#endif

}
