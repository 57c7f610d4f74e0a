/*
 * Drives the level frame by frame on the stub engine and checks each job of the game against times
 * and positions. Level resets the clock and the ad viewer, loads a scene and runs one frame so
 * every Start has run; Ads then marks the ad service uninitialized so ads must wait. Run and Until
 * advance whole frames of length Frame. PlayerPrefs values carry over from test to test, so saved
 * counts are compared with values read during the test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.SceneManagement;
using DigitalRuby.LightningBolt;
using Xunit;
using static Program;

// The engine state is static: the tests run one after another.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {

	static bool paused;

	/// <summary>
	/// Setup must come first because LoadSceneAsync reads Engine.scenes; the one frame runs every
	/// Start before any Update, so Game records the player's x before it moves. Scene 0 has no Game
	/// yet, so this returns null there.
	/// </summary>
	static Game Level (int scene = 1) {
		Setup ();
		Time.time = 0;
		Monetization.viewer = () => ShowResult.Finished;
		SceneManager.LoadSceneAsync (scene);
		Run (Frame);
		return GameObject.Find ("Game")?.GetComponent<Game> ();
	}

	/// <summary>
	/// Setting isInitialized false after Level leaves no placement ready, so an ad must wait until
	/// the test calls Initialize.
	/// </summary>
	static Game Ads (ShowResult result) {
		Game game = Level ();
		paused = false;
		Monetization.viewer = () => { paused = !game.run; return result; };
		Monetization.isInitialized = false;
		return game;
	}

	static void Run (float seconds) {
		// The 1e-4 slack keeps float drift from adding a step: one second is 60 frames, not 61.
		for (float t = 0; t < seconds - 1e-4f; t += Frame)
			Engine.Step (Frame);
	}

	static void Until (System.Func<bool> done) {
		// Stops after 3000 frames, 50 s, so a condition that never comes true lets the following
		// assertions fail rather than loop forever.
		for (int i = 0; i < 3000 && !done (); i++)
			Engine.Step (Frame);
	}

	static GameObject[] All (string tag) => GameObject.FindGameObjectsWithTag (tag);

	[Fact]
	public void SplashLoadsTheLevelOnceAfterTheFade () {
		// Level returns null here; the logo must still be mid-fade at 1.9 s, in the fade state by
		// 3 s with no level yet, and the level loaded by 3.2 s; the same Game object 2 s later
		// shows the load happens once.
		Level (0);
		Animator anim = Get<Animator> ("Logo");
		Run (1.9f);
		Assert.False (anim.GetCurrentAnimatorStateInfo (0).IsName ("fadeoutlogo"));
		Run (1.1f);
		Assert.True (anim.GetCurrentAnimatorStateInfo (0).IsName ("fadeoutlogo"));
		Assert.Null (GameObject.Find ("Game"));
		Run (0.2f);
		GameObject game = GameObject.Find ("Game");
		Run (2);
		Assert.True (game != null && game == GameObject.Find ("Game"));
	}

	[Fact]
	public void SkyTurnsFromNightToDayAndHoldsWhilePlayStops () {
		Game game = Level ();
		Sky sky = Get<Sky> ("Main Camera");
		Assert.True (sky.stars.Length == sky.nbStar && sky.stars.All (s => s.transform.parent == sky.transform));
		// Setting the clock and stepping with zero delta jumps to t = 50 without moving the
		// player; then the sky must show the day colours and the sun at local (0, 100, 500).
		Time.time = 50;
		Engine.Step (0);
		Assert.Equal ($"{sky.upDay} {sky.downDay} (0, 100, 500)", $"{Get<Camera> ("Main Camera").backgroundColor} {Get<MeshRenderer> ("Horizon").material.colors["_TintColor"]} {sky.sun.transform.localPosition}");
		// With play stopped the clock moves on to 100, yet the background must keep the day
		// colour.
		game.run = false;
		Time.time = 100;
		Engine.Step (0);
		Assert.Equal (sky.upDay.ToString (), Get<Camera> ("Main Camera").backgroundColor.ToString ());
	}

	[Fact]
	public void PlayerMovesWhilePlayRunsAndDistanceFollows () {
		Game game = Level ();
		Transform player = Get<Transform> ("Player");
		Run (1);
		// Level's frame plus 60 more: 18 units per second over 61/60 s is about 18.3.
		Assert.Equal (18 * (1 + Frame), player.position.x, 0.01f);
		// The player starts at x = 0, so the distance equals its x.
		Assert.Equal (player.position.x, game.CalculateDistance (), 0.01f);
		game.run = false;
		Run (1);
		Assert.Equal (18 * (1 + Frame), player.position.x, 0.01f);
	}

	[Fact]
	public void WeatherStormsClearsSnowsAndThrowsMeteors () {
		Level ();
		Weather weather = Get<Weather> ("Weather");
		Transform player = Get<Transform> ("Player");
		Assert.True (weather.stateWeather == 1 && weather.currentDuration >= 10 && weather.currentDuration < 60);
		// A long duration holds state 1 while the meteor and bolt are checked.
		weather.currentDuration = 1000;
		Until (() => All ("Meteor").Length > 0);
		Transform meteor = All ("Meteor")[0].transform;
		Assert.InRange (meteor.localScale.x, 1.5f, 2.5f);
		Assert.Equal (100, meteor.position.y);
		// The meteor must land 2 units ahead of the player after 2.4 s: its position plus 2.4 s of
		// velocity, minus the player and that offset, leaves a near-zero vector.
		Vector3 aim = meteor.position + meteor.GetComponent<Rigidbody> ().velocity * 2.4f - player.position - Vector3.right * 2;
		Assert.True (aim.sqrMagnitude < 1e-3f);

		// 0.3 s later a bolt must be lit at y 150 with the storm sound on, aimed at the
		// ThunderPoint; 0.1 s after that it is destroyed and back in manual mode.
		Run (0.3f);
		LightningBoltScript bolt = All ("Bolt")[0].GetComponent<LightningBoltScript> ();
		Assert.True (weather.orage.isPlaying && !bolt.ManualMode && bolt.EndObject.tag == "ThunderPoint");
		Assert.Equal (150, bolt.transform.position.y);
		Run (0.1f);
		Assert.True (bolt.ManualMode && !All ("Bolt").Contains (bolt.gameObject));

		// State 0 must fade the storm sound out over about 10 s: still playing and quieter at 9 s,
		// stopped with the volume back at 1 by 11 s.
		weather.stateWeather = 0;
		Run (9);
		Assert.True (weather.orage.isPlaying && weather.orage.volume < 1);
		Run (2);
		Assert.True (!weather.orage.isPlaying && weather.orage.volume == 1);

		weather.stateWeather = 2;
		Run (Frame);
		Assert.Equal (150, All ("Snow")[0].transform.position.y);

		// The next bonus must appear 300 units ahead of the weather object.
		int bonuses = All ("Bonus").Length;
		Until (() => All ("Bonus").Length > bonuses);
		Assert.Equal (weather.transform.position.x + 300, All ("Bonus").Last ().transform.position.x, 0.01f);

		// A zero duration must start a new state within one frame: the timer restarts, a duration
		// of at least 10 s is drawn and delayMeteor becomes 0.3.
		weather.currentDuration = 0;
		player.position = new Vector3 (1e7f, 0, 150);
		Run (Frame);
		Assert.Equal (0.3f, weather.delayMeteor);
		Assert.True (weather.timer < 0.02f && weather.currentDuration >= 10);
	}

	[Fact]
	public void BirdsSpawnAheadEveryOneToThreeSeconds () {
		// Stopping play keeps the player, and so its child spawn point, in place; there is no bird
		// by 0.9 s, and by 3.1 s one sits 300 ahead of the spawn point, within -100 to 100 in y,
		// at z 150, turned -90 in y.
		Level ().run = false;
		Run (0.9f);
		Assert.Empty (All ("Bird"));
		Run (2.2f);
		Transform bird = All ("Bird")[0].transform;
		Vector3 offset = bird.position - Get<Transform> ("SpawnPointOiseau").position;
		Assert.True (offset.x == 300 && offset.y >= -100 && offset.y < 100 && bird.position.z == 150 && bird.localEulerAngles.y == -90);
	}

	[Fact]
	public void CompanionSpawnsOnceWhenThePlayerPassesTheMarker () {
		Level ();
		int met = PlayerPrefs.GetInt ("Compagnon");
		Vector3 marker = Get<Transform> ("SpawnCompagnon").position;
		// One unit short of the marker with play on: after one frame there is no companion yet;
		// within a second the player passes it, exactly one companion appears turned 90 in y, the
		// met count rises by one and the marker is gone.
		Get<Transform> ("Player").position = marker - new Vector3 (1, 0, 0);
		Run (Frame);
		Assert.Empty (All ("Compagnon"));
		Run (1);
		Transform compagnon = All ("Compagnon").Single ().transform;
		Assert.Equal ($"{new Vector3 (marker.x, marker.y, 150)} (0, 90, 0) {met + 1}", $"{compagnon.position} {compagnon.localEulerAngles} {PlayerPrefs.GetInt ("Compagnon")}");
		Assert.Null (GameObject.Find ("SpawnCompagnon"));
	}

	[Fact]
	public void RewardedAdWaitsForTheAdsAndPaysOnlyAFinishedView () {
		Game game = Ads (ShowResult.Finished);
		RewardedAdsPlacement ad = game.GetComponent<RewardedAdsPlacement> ();
		// The expected total is read first, since PlayerPrefs keeps earlier tests' values.
		int risha = PlayerPrefs.GetInt ("Risha") + ad.nbRishaToEarn;
		ad.ShowAd ();
		Run (1);
		Assert.False (paused);
		// Nothing shows while no placement is ready; after Initialize one frame is enough for the
		// ad to show with play stopped, then play resumes and 10 Risha are paid, while a skipped
		// view pays nothing.
		Monetization.Initialize ("", false);
		Run (Frame);
		Assert.True (paused && game.run && risha == PlayerPrefs.GetInt ("Risha"));
		Monetization.viewer = () => ShowResult.Skipped;
		ad.ShowAd ();
		Assert.True (game.run && risha == PlayerPrefs.GetInt ("Risha"));
	}

	[Fact]
	public void PlainAdWaitsUntilReadyAndShowsWithPlayPaused () {
		Game game = Ads (ShowResult.Skipped);
		game.GetComponent<UnityAdsPlacement> ().ShowAd ();
		Run (1);
		Assert.False (paused);
		Monetization.Initialize ("", false);
		// Once ready, the plain ad must show within 0.3 s with play stopped and running again
		// afterwards.
		Run (0.3f);
		Assert.True (paused && game.run);
	}

	[Fact]
	public void ShopClickOpensThePanel () {
		Level ();
		Assert.Null (GameObject.Find ("ShopPanel"));
		Get<Shop> ("Shop").OnPointerClick (null);
		Assert.NotNull (GameObject.Find ("ShopPanel"));
	}

	[Fact]
	public void SoundButtonMutesAndBringsTheSoundBack () {
		Level ();
		SoundButton sound = Get<SoundButton> ("SoundButton");
		UnityEngine.UI.Image image = sound.GetComponent<UnityEngine.UI.Image> ();
		sound.OnPointerDown (null);
		// The first tap must mute: the game's music still counts as playing, the listener is
		// disabled and AudioListener.pause is set; the second tap undoes both.
		Assert.True (Get<AudioSource> ("Game").isPlaying && image.sprite == sound.off && !sound.audio.enabled && AudioListener.pause);
		sound.OnPointerDown (null);
		Assert.True (image.sprite == sound.on && sound.audio.enabled && !AudioListener.pause);
	}

	[Fact]
	public void StatsShowsAndReloadsTheCounts () {
		Game game = Level ();
		Get<Stats> ("Stats").OnPointerDown (null);
		AchievementPanel panel = Get<AchievementPanel> ("AchievementPanel");
		Assert.Equal (PlayerPrefs.GetInt ("Risha").ToString (), panel.risha.text);
		// Adding a companion between taps checks that each tap reloads the counts instead of
		// keeping the first ones.
		game.AddCompagnon ();
		Get<Stats> ("Stats").OnPointerDown (null);
		Assert.Equal (PlayerPrefs.GetInt ("Compagnon").ToString (), panel.compagnon.text);
	}

	[Fact]
	public void ReverseNormalsTurnsItsOwnMeshInsideOut () {
		Level ();
		MeshFilter filter = Get<MeshFilter> ("Dome");
		// The object's own mesh must have every normal negated and the first two indices of each
		// triangle swapped, e.g. {0, 1, 2} becomes {1, 0, 2}, and the collider must use that copy.
		Assert.Equal (filter.sharedMesh.normals.Select (n => -n), filter.mesh.normals);
		Assert.Equal (new[] { 1, 0, 2 }, filter.mesh.GetTriangles (0));
		Assert.Equal (new[] { 2, 1, 3, 0, 3, 1 }, filter.mesh.GetTriangles (1));
		Assert.Same (filter.mesh, Get<MeshCollider> ("Dome").sharedMesh);
	}

	[Fact]
	public void ObjectsTurnUntilStoppedAndParticlesOnEachEnable () {
		Level ();
		Transform windmill = Get<Transform> ("Windmill");
		Run (1);
		windmill.GetComponent<rotation> ().clickOff ();
		Run (1);
		// Only the first second turns the windmill, about 60 degrees.
		Assert.InRange (windmill.localEulerAngles.z, 58, 63);
		windmill.GetComponent<rotation> ().clickOn ();
		windmill.GetComponent<rotation> ().clickOn ();
		Run (1);
		windmill.gameObject.SetActive (false);
		windmill.gameObject.SetActive (true);
		Run (1);
		// Turning goes on through a repeated clickOn and a disable and enable, about 60 more
		// degrees per second.
		Assert.InRange (windmill.localEulerAngles.z, 118, 126);

		GameObject particle = GameObject.Find ("Particle");
		float y = particle.transform.localEulerAngles.y;
		particle.SetActive (false);
		particle.SetActive (true);
		Vector3 turned = particle.transform.localEulerAngles;
		// Each enable must add to the particle's y turn and leave x and z at zero.
		Assert.True (y > 0 && turned.y > y && turned.x == 0 && turned.z == 0);
	}
}
