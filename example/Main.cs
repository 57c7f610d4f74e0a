// The engine's part, done in code: the build's two scenes laid out as the editor would, then frames,
// taps and ads run on them, with one line for each job of the game.
using System;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DigitalRuby.LightningBolt;

public static class Program {
	public const float Frame = 1 / 60f;

	/// <summary>
	/// Must run before any scene load, since SceneManager.LoadSceneAsync calls
	/// Engine.scenes[index]: index 0 builds the splash, 1 the level.
	/// </summary>
	public static void Setup () {
		Engine.scenes = new Action[] { Splash, Level };
	}

	/// <summary>
	/// The world position is set before parenting and SetParent keeps it, so the local offset
	/// becomes the difference: the camera at (0, 0, 0) under the player at (0, 0, 150) gets local
	/// (0, 0, -150).
	/// </summary>
	static GameObject Make (string name, Transform parent = null, float x = 0, float y = 0, float z = 150) {
		GameObject o = new GameObject (name);
		o.transform.position = new Vector3 (x, y, z);
		if (parent != null)
			o.transform.SetParent (parent);
		return o;
	}

	/// <summary>
	/// A prefab stays out of the scene list, so only its copies are found, updated and counted;
	/// Instantiate copies the tag, so setting it to the name lets Count tally the copies.
	/// </summary>
	static GameObject Prefab (string name) => new GameObject (name, true) { tag = name };

	static void Splash () {
		Animator anim = Make ("Logo").AddComponent<Animator> ();
		// The transitions map stands in for a controller: SetBool ("out", true) puts the Animator
		// in the "fadeoutlogo" state.
		anim.transitions["out"] = "fadeoutlogo";
		anim.gameObject.AddComponent<SplashScreen> ().anim = anim;
	}

	static void Level () {
		GameObject game = Make ("Game"), shopPanel = Make ("ShopPanel"), achievPanel = Make ("AchievementPanel");
		// Both panels start inactive, so GameObject.Find cannot see them until something activates
		// them; Game.OpenShop does that for the shop panel.
		shopPanel.SetActive (false);
		achievPanel.SetActive (false);
		game.AddComponent<Game> ().shopPanel = shopPanel;
		game.AddComponent<AudioSource> ();
		game.AddComponent<UnityAdsScript> ();
		game.AddComponent<UnityAdsPlacement> ();
		game.AddComponent<RewardedAdsPlacement> ().nbRishaToEarn = 10;

		GameObject player = Make ("Player");
		// Game.Start finds the player by this tag and records its starting x, from which
		// CalculateDistance measures.
		player.tag = "Player";
		// Units per second: Movement adds direction times deltaTime each frame while Game.run is
		// true, so one second of frames moves the player 18 along x.
		player.AddComponent<Movement> ().direction = new Vector3 (18, 0, 0);

		GameObject cam = Make ("Main Camera", player.transform, 0, 0, 0);
		cam.AddComponent<Camera> ();
		AudioListener listener = cam.AddComponent<AudioListener> ();
		Make ("Horizon", cam.transform, 0, -50, 400).AddComponent<MeshRenderer> ();
		Sky sky = cam.AddComponent<Sky> ();
		sky.upDay = new Color (0.4f, 0.7f, 1);
		sky.downDay = new Color (1, 0.8f, 0.6f);
		sky.starPrefab = Prefab ("Star");
		sky.nbStar = 20;
		sky.sun = Make ("Sun", cam.transform, 0, -100, 500);

		GameObject w = Make ("Weather", player.transform);
		Weather weather = w.AddComponent<Weather> ();
		weather.orage = w.AddComponent<AudioSource> ();
		weather.delayMeteor = 2;
		weather.thunderPrefab = Prefab ("Bolt");
		weather.thunderPrefab.AddComponent<LightningBoltScript> ();
		weather.meteorPrefab = Prefab ("Meteor");
		weather.meteorPrefab.AddComponent<Rigidbody> ();
		weather.particles = new[] { Prefab ("Snow") };
		weather.bonus = new[] { Prefab ("Bonus") };
		Make ("ThunderPoint", player.transform, 50, -100).tag = "ThunderPoint";

		SpawnPointOiseau birds = Make ("SpawnPointOiseau", player.transform).AddComponent<SpawnPointOiseau> ();
		birds.prefab = Prefab ("Bird");
		birds.delay = 2;
		Make ("SpawnCompagnon", null, 100, 20).AddComponent<SpawnCompagnon> ().compagnonPrefab = Prefab ("Compagnon");

		GameObject dome = Make ("Dome", null, 0, 0, 300);
		// The nested collection initializer calls Add on the list Mesh already holds, giving two
		// submeshes: 0 is {0, 1, 2} and 1 is {1, 2, 3, 3, 0, 1}.
		dome.AddComponent<MeshFilter> ().sharedMesh = new Mesh { normals = new[] { Vector3.up, Vector3.right, -Vector3.up, -Vector3.right }, triangles = { new[] { 0, 1, 2 }, new[] { 1, 2, 3, 3, 0, 1 } } };
		dome.AddComponent<MeshCollider> ();
		dome.AddComponent<ReverseNormals> ();
		Make ("Windmill").AddComponent<rotation> ().zRotation = 1;
		Make ("Particle").AddComponent<randomParticleRotation> ().y = true;

		AchievementPanel panel = achievPanel.AddComponent<AchievementPanel> ();
		// Both Text components sit on one object, so GetComponent<Text> there returns only the
		// first, the one set as risha.
		panel.risha = achievPanel.AddComponent<Text> ();
		panel.compagnon = achievPanel.AddComponent<Text> ();
		Make ("Stats").AddComponent<Stats> ().achievPanel = achievPanel;
		Make ("Shop").AddComponent<Shop> ();
		GameObject button = Make ("SoundButton");
		SoundButton sound = button.AddComponent<SoundButton> ();
		sound.on = new Sprite { name = "on" };
		sound.off = new Sprite { name = "off" };
		sound.audio = listener;
		button.AddComponent<Image> ().sprite = sound.on;
	}

	/// <summary>
	/// Find skips inactive objects, so a hidden or missing name gives null and the GetComponent
	/// call throws NullReferenceException.
	/// </summary>
	public static T Get<T> (string name) => GameObject.Find (name).GetComponent<T> ();

	static int Count (string tag) => GameObject.FindGameObjectsWithTag (tag).Length;

	static void Main () {
		Setup ();
		SceneManager.LoadSceneAsync (0);
		// Splash is already built when the load returns; the loop steps frames with no limit until
		// an active object named Game exists, which only scene 1 creates.
		while (GameObject.Find ("Game") == null)
			Engine.Step (Frame);
		Console.WriteLine ($"Splash: faded out, scene 1 loaded at {Time.time:0.00} s");
		Game game = Get<Game> ("Game");
		for (float t = 0; t < 10; t += Frame)
			Engine.Step (Frame);
		Weather weather = Get<Weather> ("Weather");
		Console.WriteLine ($"Sky: {Count ("Star")} stars, colour {Get<Camera> ("Main Camera").backgroundColor}, sun {Get<Transform> ("Sun").localPosition}");
		Console.WriteLine ($"Player: distance {game.CalculateDistance ():0.#} after 10 s");
		Console.WriteLine ($"Weather: state {weather.stateWeather}, storm sound {weather.orage.isPlaying}, {Count ("Bolt")} bolts lit, {Count ("Meteor")} meteors, {Count ("Bonus")} bonuses");
		Console.WriteLine ($"Birds: {Count ("Bird")} spawned");
		Console.WriteLine ($"Companion: {Count ("Compagnon")} spawned, {PlayerPrefs.GetInt ("Compagnon")} met");

		bool paused = false;
		// The viewer finishes every ad at once and notes whether play was stopped while it showed;
		// paused is reset before the second ad so each line reports only its own ad.
		Monetization.viewer = () => { paused = !game.run; return ShowResult.Finished; };
		game.GetComponent<RewardedAdsPlacement> ().ShowAd ();
		Console.WriteLine ($"Rewarded ad: paused {paused}, Risha {PlayerPrefs.GetInt ("Risha")}, play on {game.run}");
		paused = false;
		game.GetComponent<UnityAdsPlacement> ().ShowAd ();
		Console.WriteLine ($"Plain ad: paused {paused}, play on {game.run}");

		Get<Shop> ("Shop").OnPointerClick (null);
		Console.WriteLine ($"Shop: panel open {GameObject.Find ("ShopPanel") != null}");
		SoundButton sound = Get<SoundButton> ("SoundButton");
		for (int tap = 1; tap <= 2; tap++) {
			sound.OnPointerDown (null);
			Console.WriteLine ($"Sound: tap {tap}, sprite {sound.GetComponent<Image> ().sprite.name}, listener {sound.audio.enabled}");
		}
		Get<Stats> ("Stats").OnPointerDown (null);
		AchievementPanel panel = Get<AchievementPanel> ("AchievementPanel");
		Console.WriteLine ($"Stats: Risha {panel.risha.text}, companions {panel.compagnon.text}");

		MeshFilter dome = Get<MeshFilter> ("Dome");
		Console.WriteLine ($"Mesh: normal {dome.sharedMesh.normals[0]} -> {dome.mesh.normals[0]}, triangle {string.Join (",", dome.mesh.GetTriangles (0))}");
		Console.WriteLine ($"Turning: windmill {Get<Transform> ("Windmill").localEulerAngles}, particle {Get<Transform> ("Particle").localEulerAngles}");
	}
}
