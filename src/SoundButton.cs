/*
 * Toggles game sound on each press. It first plays the Game object's AudioSource. It then swaps
 * the button sprite and switches the given AudioListener and the global audio pause together.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SoundButton : MonoBehaviour, IPointerDownHandler
{
	public Sprite on;
	public Sprite off;
	public AudioListener audio;
	/// <summary>
	/// True while sound is on; each press flips it and picks which branch runs.
	/// </summary>
	private bool activate = true;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void OnPointerDown (PointerEventData eventData)
	{
		GameObject.Find ("Game").GetComponent<AudioSource> ().Play ();
		if (activate == true) {
			GetComponent<Image> ().sprite = off;
			audio.enabled = false;
			AudioListener.pause = true;
			activate = false;
		} else {
			GetComponent<Image> ().sprite = on;
			audio.enabled = true;
			AudioListener.pause = false;
			activate = true;
		}
	}
}
