using System.Collections.Generic;
using System.Linq;
using NewAdmob;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static state.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test plays the example's scenes as a player would: input, taps and frames.
public class GameTests {
	static GameObject Car { get { return Find ("Car"); } }
	static Rigidbody2D Body { get { return Car.GetComponent<Rigidbody2D> (); } }
	/// <summary>
	/// Any finds the flash even while its object is hidden.
	/// </summary>
	static SpriteRenderer Flash { get { return Any ("Muzzle").GetComponent<SpriteRenderer> (); } }

	static GameObject Find (string name) {
		return GameObject.Find (name);
	}

	// Any object of the scene, active or not.
	static GameObject Any (string name) {
		return Engine.objects.Find (g => g.name == name);
	}

	/// <summary>
	/// The prefab is out of the scene list and clones keep the name "Rocket", so only fired rockets
	/// that still exist are returned.
	/// </summary>
	static List<Rigidbody2D> Rockets () {
		return Engine.objects.FindAll (g => g.name == "Rocket").Select (g => g.GetComponent<Rigidbody2D> ()).ToList ();
	}

	// Opens a level and lets its 0.1 s lookups run.
	static void Level (int level = 1) {
		Scenes.Open (level);
		Engine.Run (0.2f);
	}

	static void Aim (GameObject gun, float dx, float dy) {
		// Offsets are in screen pixels, 16 to a unit at the level camera's size of 15, so (100,
		// 100) is 6.25 units up and right of the gun, at 45 degrees.
		Input.mousePosition = Camera.main.WorldToScreenPoint (gun.transform.position) + new Vector3 (dx, dy);
		Engine.Frame ();
	}

	/// <summary>
	/// Open's one frame only builds the menu, so the extra frame lets the menu's scripts start
	/// before the ad units are read. The tap is checked with no frame run after it.
	/// </summary>
	[Fact]
	public void FirstMenuVisitStartsTheAdUnitsAndPlayShowsLevelSelection () {
		Scenes.Open (0);
		Engine.Frame ();
		Assert.Equal ("ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID", Admob.bannerUnit);
		Assert.Equal ("ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID", Admob.interstitialUnit);
		Scenes.Tap (Find ("Play"));
		Assert.NotNull (Find ("LevelSelection"));
		Assert.Null (Find ("Menu"));
		Assert.Equal (0, Admob.interstitialsShown);
	}

	[Fact]
	public void LaterMenuVisitShowsAnInterstitial () {
		Scenes.Open (0);
		Engine.Run (10);
		Application.LoadLevel (0);
		Engine.Run (0.1f);
		Assert.Equal (1, Admob.interstitialsShown);
	}

	/// <summary>
	/// Escape is pressed and released before the frame, so it is down and up for that frame but
	/// never held.
	/// </summary>
	[Theory]
	[InlineData (true, 1, false)]
	[InlineData (false, 0, true)]
	public void EscapeShowsTheExitAdWhenOneIsLoadedElseQuits (bool loaded, int exitAds, bool quits) {
		Scenes.Open (0);
		Admob.Interstitial.loaded = loaded;
		Input.Press (KeyCode.Escape);
		Input.Release (KeyCode.Escape);
		Engine.Frame ();
		Assert.Equal (exitAds, Admob.exitInterstitialsShown);
		Assert.Equal (quits, Application.isQuitting);
	}

	/// <summary>
	/// Level 1 must be stored as 0 and levels 2 to 9 as 4, with the images showing sprites 0 and 4.
	/// Load then needs one frame to open scene 3.
	/// </summary>
	[Fact]
	public void FirstRunOpensLevelOneLocksTheRestAndLoadsTheChosenLevel () {
		Scenes.Open (0);
		Scenes.Tap (Any ("Play"));
		Engine.Frame ();
		var selection = Find ("LevelSelection").GetComponent<LevelSelection> ();
		Assert.Equal (0, PlayerPrefs.GetInt ("L1"));
		Assert.All (Enumerable.Range (2, 8), i => Assert.Equal (4, PlayerPrefs.GetInt ("L" + i)));
		Assert.Same (selection.spr[0], selection.levels[1].sprite);
		Assert.Same (selection.spr[4], selection.levels[9].sprite);
		selection.Load ("3");
		Engine.Frame ();
		Assert.Equal (3, Application.loadedLevel);
		Assert.NotNull (Find ("Finish"));
	}

	/// <summary>
	/// With i % 5 stored, L3 holds 3 and L6 holds 1. The images must show these values even though
	/// L1 is gone afterwards.
	/// </summary>
	[Fact]
	public void LevelImagesShowStoredProgressAndDeleteAllClearsIt () {
		Scenes.Open (0);
		for (int i = 1; i < 10; i++) PlayerPrefs.SetInt ("L" + i, i % 5);
		var selection = Any ("LevelSelection").GetComponent<LevelSelection> ();
		selection.DeleteAll = true;
		Scenes.Tap (Any ("Play"));
		Engine.Frame ();
		Assert.Same (selection.spr[3], selection.levels[3].sprite);
		Assert.Same (selection.spr[1], selection.levels[6].sprite);
		Assert.False (PlayerPrefs.HasKey ("L1"));
	}

	/// <summary>
	/// Facing 30 degrees, six frames of W must move the car forwards along that line. S must move
	/// it backwards, at 210 degrees, which gives 30 once both parts are negated. Either key must
	/// also bring the view size below 15.
	/// </summary>
	[Theory]
	[InlineData (KeyCode.W, 1)]
	[InlineData (KeyCode.S, -1)]
	public void OnTheGroundWAndSPushAlongTheCarsFacingAndZoom (KeyCode key, int sign) {
		Level ();
		Car.transform.eulerAngles = new Vector3 (0, 0, 30);
		Input.Press (key);
		Engine.Run (0.1f);
		Assert.True (sign * Body.velocity.x > 0);
		Assert.Equal (30, Mathf.Atan2 (sign * Body.velocity.y, sign * Body.velocity.x) * Mathf.Rad2Deg, 2);
		Assert.True (Camera.main.orthographicSize < 15);
	}

	/// <summary>
	/// The car is lifted from the road at y -3.5 to y 0 or 5. This physics has no gravity, so a
	/// speed of exactly 0 shows that nothing pushed the car.
	/// </summary>
	[Theory]
	[InlineData (KeyCode.A, 1, 0)]
	[InlineData (KeyCode.D, -1, 0)]
	[InlineData (KeyCode.A, 1, 5)]
	public void InTheAirADTurnTheCarAndWDoesNotPush (KeyCode key, int sign, float height) {
		Level ();
		Car.transform.position = new Vector3 (-5, height);
		Input.Press (key);
		Input.Press (KeyCode.W);
		Engine.Run (0.1f);
		Assert.True (sign * Body.angularVelocity > 0);
		Assert.Equal (0, Body.velocity.magnitude);
	}

	/// <summary>
	/// One frame of R must leave the flipped car upright and 3 units above its starting y of -3.5.
	/// </summary>
	[Fact]
	public void RRightsACarOnItsRoofAndLiftsIt () {
		Level ();
		Car.transform.eulerAngles = new Vector3 (0, 0, 180);
		Input.Press (KeyCode.R);
		Engine.Frame ();
		Assert.Equal (0, Car.transform.eulerAngles.z);
		Assert.Equal (-0.5f, Car.transform.position.y, 3);
	}

	/// <summary>
	/// (30, 40) has length 50. Cut to the maxSpeed of 8 set in Scenes, it scales by 0.16 to (4.8,
	/// 6.4).
	/// </summary>
	[Fact]
	public void SpeedIsCutToMaxSpeedKeepingItsDirection () {
		Level ();
		Body.velocity = new Vector2 (30, 40);
		Engine.Frame ();
		Assert.Equal (4.8f, Body.velocity.x, 3);
		Assert.Equal (6.4f, Body.velocity.y, 3);
	}

	/// <summary>
	/// The drag's push is checked at once, with no frame after it. The exit must leave the pedal
	/// half transparent.
	/// </summary>
	[Theory]
	[InlineData ("GasPedal", 1)]
	[InlineData ("BrakePedal", -1)]
	public void AHeldPedalPushesLikeWOrSAndIsOpaque (string pedal, int sign) {
		Level ();
		var button = Find (pedal);
		button.SendMessage ("OnMouseEnter");
		Engine.Frame ();
		button.SendMessage ("OnMouseDrag");
		Assert.True (sign * Body.velocity.x > 0);
		Assert.Equal (1, button.GetComponent<SpriteRenderer> ().color.a);
		button.SendMessage ("OnMouseExit");
		Assert.Equal (0.5f, button.GetComponent<SpriteRenderer> ().color.a);
	}

	/// <summary>
	/// Tilt comes from Input.acceleration.x: -0.3 must spin the car one way, 0.3 the other way and
	/// 0 not at all. Meanwhile the gas pedal must still give the lifted car no speed.
	/// </summary>
	[Theory]
	[InlineData (-0.3f, 1)]
	[InlineData (0.3f, -1)]
	[InlineData (0, 0)]
	public void InTheAirTiltTurnsTheCarAndThePedalsDoNotPush (float tilt, int sign) {
		Level ();
		Car.transform.position = new Vector3 (-5, 0);
		Input.acceleration = new Vector3 (tilt, 0);
		Engine.Run (0.1f);
		Find ("GasPedal").SendMessage ("OnMouseDrag");
		Assert.Equal (sign, System.Math.Sign (Body.angularVelocity));
		Assert.Equal (0, Body.velocity.magnitude);
	}

	/// <summary>
	/// With the car at (-5, 0), the camera is expected 2 right and 2 up of it, at z -10. Each tap
	/// of C gets two seconds, 120 frames, to settle the zoom.
	/// </summary>
	[Fact]
	public void CameraFollowsThePlayerAndCTogglesZoom () {
		Level ();
		Car.transform.position = new Vector3 (-5, 0);
		Engine.Frame ();
		var position = Camera.main.transform.position;
		Assert.Equal ((-3f, 2f, -10f), (position.x, position.y, position.z));
		Input.Press (KeyCode.C);
		Input.Release (KeyCode.C);
		Engine.Run (2);
		Assert.Equal (10, Camera.main.orthographicSize, 1);
		Input.Press (KeyCode.C);
		Input.Release (KeyCode.C);
		Engine.Run (2);
		Assert.Equal (15, Camera.main.orthographicSize, 1);
	}

	/// <summary>
	/// Shell and Bullet both fire on one Fire1 press, so two rockets appear, each leaving at 45
	/// degrees with a speed that rounds to 10. The flash is on in the firing frame and off in the
	/// next.
	/// </summary>
	[Fact]
	public void Fire1FiresARocketAlongEachGunWithTheFlashOnForThatStep () {
		Level ();
		var gun = Find ("Shell");
		Aim (gun, 100, 100);
		Input.Press ("Fire1");
		Engine.Frame ();
		Assert.Equal (2, Rockets ().Count);
		Assert.Equal (45, gun.transform.eulerAngles.z, 3);
		Assert.All (Rockets (), r => Assert.Equal ((45f, 10f), (Mathf.Atan2 (r.velocity.y, r.velocity.x) * Mathf.Rad2Deg, Mathf.RoundToInt (r.velocity.magnitude))));
		Assert.True (Flash.enabled);
		Engine.Frame ();
		Assert.False (Flash.enabled);
	}

	[Fact]
	public void ShootButtonFiresBothGuns () {
		Level ();
		Scenes.Tap (Find ("ShootButton"));
		Assert.Equal (2, Rockets ().Count);
		Assert.True (Flash.enabled);
	}

	/// <summary>
	/// eulerAngles are kept between 0 and 360, so aiming left gives 180, not -180.
	/// </summary>
	[Theory]
	[InlineData (0, 100, 90)]
	[InlineData (-100, 0, 180)]
	public void GunsAimAtTheMouse (float dx, float dy, float angle) {
		Level ();
		Aim (Find ("Bullet"), dx, dy);
		Assert.Equal (angle, Find ("Bullet").transform.eulerAngles.z, 3);
	}

	/// <summary>
	/// The Shell gun sits at (0.5, -3), so the crate moved to (2.5, -3), spanning x 2 to 3, is two
	/// units along the aim. The crate and the rocket must be gone within 0.5 s, and the pieces must
	/// fade by 1.3 s and be gone by 1.8 s.
	/// </summary>
	[Fact]
	public void ARocketBreaksACrateWhosePiecesFadeAndGo () {
		Level ();
		var crate = Find ("Crate");
		crate.transform.position = new Vector3 (2.5f, -3);
		Aim (Find ("Shell"), 100, 0);
		Find ("Shell").GetComponent<BulletScript> ().FireRocket ();
		Engine.Run (0.5f);
		Assert.False (crate);
		Assert.Empty (Rockets ());
		var broken = Find ("BrokenCrate");
		Engine.Run (0.8f);
		Assert.All (broken.transform.children, piece => Assert.Equal ("CrateDisappear", piece.GetComponent<Animation> ().played));
		Assert.True (broken);
		Engine.Run (0.5f);
		Assert.False (broken);
	}

	/// <summary>
	/// The rocket is fired straight down from y -3 at the terrain top at -5. The hole, found 0.3 s
	/// in, must still exist 2 s later and be gone after 3.2 s.
	/// </summary>
	[Fact]
	public void ARocketHittingTerrainPlaysItsClipLeavesAHoleAndGoes () {
		Level ();
		Aim (Find ("Shell"), 0, -100);
		Find ("Shell").GetComponent<BulletScript> ().FireRocket ();
		var rocket = Rockets ().Single ();
		Engine.Run (0.3f);
		Assert.Equal ("explosion", rocket.GetComponent<AudioSource> ().played.name);
		var hole = Find ("BulletHole");
		Engine.Run (0.5f);
		Assert.False (rocket);
		Engine.Run (1.5f);
		Assert.True (hole);
		Engine.Run (1.2f);
		Assert.False (hole);
	}

	/// <summary>
	/// The car's 2-wide box at x 2.6 spans 1.6 to 3.6. It overlaps the first coin (3.5 to 4.5) at
	/// once, but never the second (4.5 to 5.5), where the crate now stands, so the count must stay
	/// 1.
	/// </summary>
	[Fact]
	public void TheCarPicksUpEachCoinOnceAndNothingElseDoes () {
		Level ();
		var coins = Engine.objects.FindAll (g => g.name == "Coin");
		Find ("Crate").transform.position = coins[1].transform.position;
		Car.transform.position = coins[0].transform.position - new Vector3 (1.4f, 0);
		Engine.Run (0.5f);
		Assert.Equal ("1", Find ("CoinCounter").GetComponent<Text> ().text);
		Assert.Equal ("default", coins[0].GetComponent<Animation> ().played);
		Assert.Equal ("coin", coins[0].GetComponent<AudioSource> ().played.name);
		Assert.True (coins[0]);
		Engine.Run (0.6f);
		Assert.False (coins[0]);
		Assert.True (coins[1]);
		Assert.Equal ("1", Find ("CoinCounter").GetComponent<Text> ().text);
	}

	/// <summary>
	/// Open leaves the level's scripts unstarted, so the timer is set to "2" before any countdown
	/// begins.
	/// </summary>
	[Fact]
	public void AtZeroTheCountdownEndsTheLevel () {
		Scenes.Open (1);
		var timer = Find ("Timer").GetComponent<Text> ();
		timer.text = "2";
		Engine.Run (1);
		Assert.Equal ("1", timer.text);
		Engine.Run (1.2f);
		Assert.Equal ("0", timer.text);
		Assert.All (new[] { "PauseButton", "GasPedal", "BrakePedal", "ShootButton" }, name => Assert.Null (Find (name)));
		Assert.False (Car.GetComponent<AudioSource> ().enabled);
		Assert.NotNull (Find ("TimeUp"));
		Assert.Equal (0, Time.timeScale);
	}

	/// <summary>
	/// Upside down at y -4.5, the roof's 0.6 offset turns to -0.6, putting its trigger from y -5.25
	/// to -4.95, across the terrain top at -5. The star menu must appear between 1.8 and 2.1 s
	/// later.
	/// </summary>
	[Fact]
	public void TheRoofTouchingTerrainEndsTheRun () {
		Level ();
		Car.transform.eulerAngles = new Vector3 (0, 0, 180);
		Car.transform.position = new Vector3 (-5, -4.5f);
		Engine.Frame ();
		Assert.False (Car.GetComponent<CarController> ().enabled);
		Assert.NotNull (Find ("Smoke"));
		Engine.Run (1.8f);
		Assert.Null (Find ("StarMenu"));
		Engine.Run (0.3f);
		Assert.NotNull (Find ("StarMenu"));
		Assert.Equal (0, Time.timeScale);
	}

	/// <summary>
	/// Out of 36 coins, totals of 8, 10, 21, 22 and 35 must give 0, 1, 1, 2 and 3 stars. The next
	/// level is first marked 4, so the test can see it opened to 0 only when a star is won.
	/// </summary>
	[Theory]
	[InlineData (1, 8, 0)]
	[InlineData (3, 10, 1)]
	[InlineData (1, 21, 1)]
	[InlineData (1, 22, 2)]
	[InlineData (1, 35, 3)]
	public void CrossingTheFinishSavesTheStarsByTheShareOfCoinsAndOpensTheNextLevel (int level, int coins, int stars) {
		Level (level);
		PlayerPrefs.SetInt ("L" + (level + 1), 4);
		Find ("CoinCounter").GetComponent<CoinCounter> ().totalCoins = coins;
		Car.transform.position = Find ("Finish").transform.position;
		Engine.Frame ();
		Assert.Equal (coins, PlayerPrefs.GetInt ("ThisLevelCoins"));
		Assert.Equal (stars, new[] { "Star1", "Star2", "Star3" }.Count (s => Find (s)));
		Assert.Equal (stars, PlayerPrefs.GetInt ("L" + level));
		Assert.Equal (stars > 0 ? 0 : 4, PlayerPrefs.GetInt ("L" + (level + 1)));
		Assert.Equal (0, Time.timeScale);
	}

	/// <summary>
	/// With L1 at 2 and L2 at 3 stored, finishing with 10 or 8 coins must lower neither.
	/// </summary>
	[Theory]
	[InlineData (10)]
	[InlineData (8)]
	public void ReplayingALevelKeepsItsBestStarsAndTheNextLevelsStars (int coins) {
		Level ();
		PlayerPrefs.SetInt ("L1", 2);
		PlayerPrefs.SetInt ("L2", 3);
		Find ("CoinCounter").GetComponent<CoinCounter> ().totalCoins = coins;
		Car.transform.position = Find ("Finish").transform.position;
		Engine.Frame ();
		Assert.Equal ((2, 3), (PlayerPrefs.GetInt ("L1"), PlayerPrefs.GetInt ("L2")));
	}

	/// <summary>
	/// Open's one frame only builds the level, so isNoTarget is set before ResumePause's Start runs
	/// in the frames below. Resume must always restore time and hide the panel, but must bring back
	/// the hidden gun, muzzle and car sound only when lookups is true.
	/// </summary>
	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void PauseButtonTogglesPauseAndResumeRestoresTheGame (bool lookups) {
		Scenes.Open (1);
		Find ("Resume").GetComponent<ResumePause> ().isNoTarget = lookups;
		Engine.Run (0.2f);
		var pause = Find ("PauseButton");
		var panel = pause.GetComponent<PauseMenu> ().testObject;
		Scenes.Tap (pause);
		Assert.Equal ((0f, true), (Time.timeScale, panel.activeSelf));
		Scenes.Tap (pause);
		Assert.Equal ((1f, false), (Time.timeScale, panel.activeSelf));
		Scenes.Tap (pause);
		Find ("Shell").SetActive (false);
		Find ("Muzzle").SetActive (false);
		Car.GetComponent<AudioSource> ().enabled = false;
		Scenes.Tap (Find ("Resume"));
		Assert.False (pause.GetComponent<PauseMenu> ().isPause);
		Assert.Equal ((1f, false), (Time.timeScale, panel.activeSelf));
		Assert.Equal (lookups, Find ("Shell") != null);
		Assert.Equal (lookups, Find ("Muzzle") != null);
		Assert.Equal (lookups, Car.GetComponent<AudioSource> ().enabled);
	}

	/// <summary>
	/// Frames still run at time scale 0, where only physics is skipped, so the load happens at the
	/// end of the next frame. Any finds buttons under hidden parents, and for "Back" it gives the
	/// first of the two, the one under StarMenu.
	/// </summary>
	[Theory]
	[InlineData ("ToMenu", 2, true)]
	[InlineData ("Back", 0, true)]
	[InlineData ("ResetButton", 1, false)]
	public void SceneButtonsLoadTheirScene (string button, int scene, bool normalSpeed) {
		Level (2);
		Time.timeScale = 0;
		Scenes.Tap (Any (button));
		Engine.Frame ();
		Assert.Equal (scene, Application.loadedLevel);
		Assert.NotNull (Find (scene == 0 ? "Play" : "Car"));
		if (normalSpeed) Assert.Equal (1, Time.timeScale);
	}

	/// <summary>
	/// maxSpeed is raised so that the speed cap does not change the set velocity during the frame.
	/// </summary>
	[Theory]
	[InlineData (2, 1)]
	[InlineData (10, 2)]
	[InlineData (20, 3)]
	public void EnginePitchIsSpeedOverClipSpeedWithinOneToThree (float speed, float pitch) {
		Level ();
		Car.GetComponent<CarController> ().maxSpeed = 100;
		Body.velocity = new Vector2 (speed, 0);
		Engine.Frame ();
		Assert.Equal (pitch, Car.GetComponent<AudioSource> ().pitch, 3);
	}

	/// <summary>
	/// After one frame the leftovers must still exist. 0.15 s (nine frames) later, all four, the
	/// Deleter included, must be gone.
	/// </summary>
	[Fact]
	public void DeleterClearsTheMenusLeftoversAndItself () {
		Scenes.Open (1);
		Engine.Frame ();
		Assert.NotNull (Find ("CarSpawner"));
		Engine.Run (0.15f);
		Assert.All (new[] { "LevelSelector", "CarSpawner", "CarEnabler", "Deleter" }, name => Assert.Null (Find (name)));
	}
}
