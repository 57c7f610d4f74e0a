/*
 * Copies the saved Risha and Compagnon counts from PlayerPrefs into two text fields on LoadData.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementPanel : MonoBehaviour {

	public Text risha;
	public Text compagnon;

	public void LoadData () {
		risha.text = PlayerPrefs.GetInt ("Risha").ToString ();
		compagnon.text = PlayerPrefs.GetInt ("Compagnon").ToString ();
	}
}
