/*
 * Drives weather, bonus pickups and meteors from one Update loop. Every 10 to 60 seconds it draws
 * a new state: 0 fades out the storm sound, 1 plays it and spawns short lightning bolts, and 2
 * spawns the first particle prefab. Bonuses appear with a 1 in 250 chance per frame. Meteors are
 * thrown at the player at an interval that shrinks as Game's distance grows.
 */
using UnityEngine;
using System.Collections;

public class Weather : MonoBehaviour
{
	public float currentDuration;
	public int stateWeather;
	public float timer;

	public float delayMeteor;
	public float timerMeteor;

	public GameObject[] particles;
	public GameObject meteorPrefab;

	public GameObject thunderPrefab;
	public AudioSource orage;

	public GameObject[] bonus;

	private Game g;
	private bool fading;

	// Use this for initialization
	void Start ()
	{
		// The integer overload gives whole seconds from 10 to 59 for the first period, which
		// always starts in state 1.
		currentDuration = Random.Range(10,60);
		stateWeather = 1;
		g=GameObject.Find("Game").GetComponent<Game>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		timer += Time.deltaTime;
		if(timer>currentDuration){
			ReloadWeather();
		}

		if(stateWeather!=1)
			GenerateParticles();
		else{
			// A coroutine starts every frame, so bolts still come about once per frame, only 0.2
			// seconds late. Pending ones are dropped if the state has changed by then.
			StartCoroutine(GenerateWithDelay(0.2f));
		}

		//bonus
		if(Random.Range(0,250)==0){
			Vector3 v = transform.position+transform.right*300.0f;
			v = new Vector3(v.x,v.y+Random.Range(-100,100),150.0f);
			Instantiate(bonus[Random.Range(0,bonus.Length)],v, Quaternion.identity);
		}

		//meteor counter
		timerMeteor += Time.deltaTime;
		// The interval shrinks by distance times 0.0001 per second, e.g. 0.1 per second at
		// distance 1000, floored at 0.3.
		delayMeteor-=g.CalculateDistance()*Time.deltaTime*0.0001f;
		if(delayMeteor<=0.3f){
			delayMeteor= 0.3f;
		}
		// The threshold is redrawn each frame between half and one and a half times delayMeteor.
		if(timerMeteor>(delayMeteor+Random.Range(-delayMeteor/2.0f,delayMeteor/2.0f))){
			timerMeteor=0.0f;
			GenerateMeteor();
		}
	
	}

	IEnumerator GenerateWithDelay(float delay){
		yield return new WaitForSeconds (delay);
		if(stateWeather==1)
			GenerateParticles();
	}

	void GenerateMeteor(){
		Vector3 v = transform.position + transform.up*100;
		v.x+=Random.Range(-200,200);
		v.z=150.0f;
		GameObject meteor = Instantiate(meteorPrefab, v,  Quaternion.identity);
		float scale = Random.Range(1.5f,2.5f);
		Vector3 scaleVect = meteor.transform.localScale;
		meteor.transform.localScale= new Vector3(scaleVect.x*scale,scaleVect.y*scale,scaleVect.z*scale);
		// The impulse aims at the player plus a lead along x of direction's squared length divided
		// by 162. The offset from the spawn point is divided by 2.4.
		meteor.GetComponent<Rigidbody>().AddForce((GameObject.FindGameObjectWithTag("Player").transform.position+Vector3.right*(GameObject.FindGameObjectWithTag("Player").GetComponent<Movement>().direction.sqrMagnitude/90.0f/1.8f)-v)/2.4f,ForceMode.Impulse);
	}

	void ReloadWeather(){
		currentDuration = Random.Range(10.0f,60.0f);
		// The draw gives 1 to 7: values 1 to 4 give clear (4 in 7), 5 and 6 give state 1 (2 in 7),
		// and 7 gives state 2.
		stateWeather = Random.Range(1,8);
		if(stateWeather<5)
			stateWeather=0;
		else if(stateWeather<7)
			stateWeather=1;
		else
			stateWeather=2;

		timer =0.0f;

		switch(stateWeather){
			case 0:
			LoadClear();
			break;

		case 1:
			LoadRain();
			break;

		case 2:
			LoadSnow();
			break;
		}
	}

	void GenerateParticles(){
		
		switch(stateWeather){

			
		case 0: 
				// The fading flag keeps a second fade coroutine from starting while one is already
				// lowering the volume.
				if(orage.isPlaying && !fading){
				StartCoroutine(stopProgressivelySound(orage));
			}
			break;

		case 1 : 
				if(!orage.isPlaying){
					orage.Play();
				}
				Vector3 v = transform.position+transform.up*150.0f;
				v.x+=Random.Range(-100,100);
				v.z=150.0f;
				GameObject thunder = Instantiate(thunderPrefab,v,Quaternion.identity);
				int size = GameObject.FindGameObjectsWithTag("ThunderPoint").Length;
				// Each bolt ends at a randomly chosen ThunderPoint-tagged object; turning
				// ManualMode off lets it animate until StopThunder removes it.
				thunder.GetComponent<DigitalRuby.LightningBolt.LightningBoltScript> ().EndObject = GameObject.FindGameObjectsWithTag ("ThunderPoint") [Random.Range (0, size)];
				thunder.GetComponent<DigitalRuby.LightningBolt.LightningBoltScript> ().ManualMode = false;
				StartCoroutine(StopThunder(thunder));
			break;

		case 2 : 
				if(orage.isPlaying && !fading){
					StartCoroutine(stopProgressivelySound(orage));
				}
				Vector3 v2 = transform.position+transform.up*150.0f+transform.right*30.0f;
				v2.x+=Random.Range(-300,300);
				v2.z=150.0f;
				// Only the first entry of particles is used, spawned up to 300 units to either
				// side.
				Instantiate(particles[0],v2,Quaternion.identity);
			break;

		}
	}

	IEnumerator StopThunder(GameObject lightning)
	{
		yield return new WaitForSeconds(0.05f);
		// Each bolt is shown for only 0.05 seconds before ManualMode is set and it is destroyed.
		lightning.GetComponent<DigitalRuby.LightningBolt.LightningBoltScript>().ManualMode = true;
		Destroy (lightning);
	}


	void LoadClear(){
	}

	void LoadRain(){
	}

	void LoadSnow(){
	}

	IEnumerator stopProgressivelySound(AudioSource a){
		// Drops 0.01 every 0.1 seconds, so a full volume of 1 fades in about 10 seconds. The volume
		// is set back once stopped, for the next storm.
		fading = true;
		float volume = a.volume;
		while(a.volume>0){
			a.volume-=0.01f;
			yield return new WaitForSeconds(0.1f);
		}
		a.Stop();
		a.volume = volume;
		fading = false;
	}

}
