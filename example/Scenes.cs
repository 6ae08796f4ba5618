// The host's part, which Unity plays in the game: builds the menu (scene 0) and Level1..Level9 (one shared layout)
// in code, with blank placeholder sprites and clips.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	// Starts a new run at the given scene; its scripts start with the next frame.
	public static void Open (int level) {
		// Reset clears objects, prefs, time, input and ad counts, so nothing from an earlier run
		// carries over.
		Engine.Reset ();
		// Ten scene names by build index: 0 is "Menu" and 1 to 9 are "Level1" to "Level9", so a
		// load by name finds the right index.
		Application.scenes = Enumerable.Range (0, 10).Select (i => i == 0 ? "Menu" : "Level" + i).ToArray ();
		// Every index other than 0 gets the same level layout.
		Application.build = i => { if (i == 0) Menu (); else Level (); };
		// The load is only recorded here. The frame below builds the scene at its end, so the new
		// scripts get Start on the frame after that.
		Application.LoadLevel (level);
		Engine.Frame ();
	}

	public static void Tap (GameObject button) {
		// The order of a real click is kept: down, up, then up-as-button. SendMessage reaches
		// every MonoBehaviour on the object, enabled or not.
		button.SendMessage ("OnMouseDown");
		button.SendMessage ("OnMouseUp");
		button.SendMessage ("OnMouseUpAsButton");
	}

	/// <summary>
	/// x and y are offsets from the parent's position. The object is parented first so that the
	/// setter stores them as a local offset; for example, the car's Raycast at (0, -1) under the
	/// car at (0, -3.5) sits at (0, -4.5).
	/// </summary>
	static GameObject Obj (string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged") {
		var go = new GameObject (name) { tag = tag };
		go.transform.parent = parent;
		go.transform.position = new Vector3 (x, y) + (parent ? parent.position : new Vector3 ());
		return go;
	}

	static void Box (GameObject go, float width, float height, bool trigger = false) {
		var box = go.AddComponent<Collider2D> ();
		box.size = new Vector2 (width, height);
		box.isTrigger = trigger;
	}

	// A button, with the SpriteRenderer its script sets.
	static T Button<T> (string name, Transform parent = null) where T : MonoBehaviour, new () {
		var go = Obj (name, parent);
		// The renderer is added first so it is already on the object when the script is created.
		go.AddComponent<SpriteRenderer> ();
		return go.AddComponent<T> ();
	}

	static GameObject MainCamera () {
		var cam = Obj ("Main Camera", null, 0, 0, "MainCamera");
		cam.transform.position = new Vector3 (0, 0, -10);
		// At size 15 the 480-pixel-high screen shows 30 units, 16 pixels to a unit. The z of -10
		// does not affect screen x and y.
		cam.AddComponent<Camera> ().orthographicSize = 15;
		return cam;
	}

	static void Menu () {
		MainCamera ();
		var menu = Obj ("Menu");
		var play = Obj ("Play", menu.transform).AddComponent<MainMenu> ();
		var panel = Obj ("LevelSelection");
		var selection = panel.AddComponent<LevelSelection> ();
		// Ten images, index 0 included, one per scene index.
		selection.levels = Enumerable.Range (0, 10).Select (i => Obj ("LevelButton" + i, panel.transform).AddComponent<Image> ()).ToArray ();
		selection.spr = new[] { "no star", "1 star", "2 stars", "3 stars", "locked" }.Select (s => new Sprite { name = s }).ToArray ();
		play.menuObject = menu;
		play.levelSelection = panel;
		// Hidden from the start, so Find gives null for the panel until a script shows it.
		panel.SetActive (false);
	}

	// The road runs along y = -3.5 over the terrain's top at y = -5: 36 coins from x = 4, a crate at 40, the finish at 50.
	static void Level () {
		var cam = MainCamera ();
		cam.AddComponent<CameraScript> ().isNoTarget = true;
		cam.AddComponent<CameraFOV> ();
		// A 200 by 2 box centred on (50, -6), spanning x from -50 to 150 and y from -7 to -5.
		Box (Obj ("Terrain", null, 50, -6, "Terrain"), 200, 2);

		// These three objects are built in the scene and turned into prefabs below. The rocket's
		// links to the hole and the broken crate lie outside its own hierarchy, so Instantiate
		// leaves them pointing at those prefabs.
		var hole = Obj ("BulletHole");
		hole.AddComponent<DestroyScript> ().destroy = 3;
		var broken = Obj ("BrokenCrate");
		var pieces = broken.AddComponent<DestroyedCrateScript> ();
		pieces.right = Obj ("Right", broken.transform, 0.3f).AddComponent<Animation> ().transform;
		pieces.left = Obj ("Left", broken.transform, -0.3f).AddComponent<Animation> ().transform;
		pieces.center = Obj ("Center", broken.transform).AddComponent<Animation> ().transform;
		var rocket = Obj ("Rocket");
		var body = rocket.AddComponent<Rigidbody2D> ();
		Box (rocket, 0.5f, 0.5f);
		var impact = rocket.AddComponent<OnCollision> ();
		impact.crate = broken.transform;
		impact.bullethole = hole.transform;
		impact.bulletClip = new AudioClip { name = "explosion" };
		rocket.AddComponent<BulletIgnoreVehicles> ();
		rocket.AddComponent<AudioSource> ();
		Engine.Prefab (hole);
		Engine.Prefab (broken);
		Engine.Prefab (rocket);

		// The 2 by 1 box spans y from -4 to -3, one unit above the terrain.
		var car = Obj ("Car", null, 0, -3.5f, "Player");
		var drive = car.AddComponent<CarController> ();
		drive.car = car.transform;
		drive.raycast = Obj ("Raycast", car.transform, 0, -1).transform;
		drive.power = 30;
		drive.reverse = 15;
		drive.maxSpeed = 8;
		car.AddComponent<Rigidbody2D> ();
		Box (car, 2, 1);
		car.AddComponent<AudioSource> ();
		car.AddComponent<MotorPitch> ();
		var roof = Obj ("Roof", car.transform, 0, 0.6f);
		// A 1.5 by 0.3 trigger centred 0.6 above the car, covering y from -3.05 to -2.75 while the
		// car is upright.
		Box (roof, 1.5f, 0.3f, true);
		var smoke = Obj ("Smoke", car.transform);
		smoke.SetActive (false);
		roof.AddComponent<Damage> ().ps = smoke;
		// Both guns share this one muzzle flash.
		var flash = Obj ("Muzzle", car.transform, 1.2f, 0.5f, "Muzzle").AddComponent<SpriteRenderer> ();
		// Two guns sit at the same spot, each with its own script holding the rocket prefab's
		// body, so one shot can give two rockets.
		foreach (var tag in new[] { "Shell", "Bullet" }) {
			var gun = Obj (tag, car.transform, 0.5f, 0.5f, tag);
			var shoot = gun.AddComponent<BulletScript> ();
			shoot.rocket = body;
			shoot.flash = flash;
			gun.AddComponent<GunRotate> ();
		}

		// A solid box, so a rocket hitting it gets collision events rather than trigger ones.
		Box (Obj ("Crate", null, 40, -3.5f, "Crate"), 1, 1);
		var coinClip = new AudioClip { name = "coin" };
		// Coins sit one unit apart, so neighbouring 1-wide boxes meet edge to edge. All coins
		// share one clip.
		for (int i = 0; i < 36; i++) {
			var coin = Obj ("Coin", null, 4 + i, -3.5f);
			Box (coin, 1, 1, true);
			coin.AddComponent<Coin5cScript> ().coinClip = coinClip;
			coin.AddComponent<Animation> ();
			coin.AddComponent<AudioSource> ();
		}
		var counter = Obj ("CoinCounter");
		counter.AddComponent<CoinCounter> ().coinCounter = counter.AddComponent<Text> ();
		var timer = Obj ("Timer").AddComponent<Text> ();
		timer.text = "60";
		timer.gameObject.AddComponent<CountDown> ().timer = timer;

		var finish = Obj ("Finish", null, 50, -3.5f);
		// A trigger 10 high, from y -8.5 to 1.5, so the car crosses it at any height near the
		// road.
		Box (finish, 1, 10, true);
		var won = finish.AddComponent<YouWon> ();
		var stars = Obj ("StarMenu");
		won.Star1 = Obj ("Star1", stars.transform);
		won.Star2 = Obj ("Star2", stars.transform);
		won.Star3 = Obj ("Star3", stars.transform);
		// Two buttons share the name "Back", and Find gives whichever active one comes first in
		// the object list.
		Button<BackToVehicleSel> ("Back", stars.transform);
		Button<BackToVehicleSel> ("Back", Obj ("TimeUp").transform);

		var panel = Obj ("PausePanel");
		Button<PauseToMenu> ("ToMenu", panel.transform);
		// Hiding the panel also hides its ToMenu child.
		panel.SetActive (false);
		var pause = Button<PauseMenu> ("PauseButton");
		pause.isNoTarget = true;
		pause.testObject = panel;
		var resume = Button<ResumePause> ("Resume");
		resume.isNoTarget = true;
		// The resume button is linked to the pause button's object and to the pause panel.
		resume.testObject = pause.gameObject;
		resume.testObject1 = panel;
		Button<VehicleMobileController> ("GasPedal").isGas = true;
		Button<VehicleMobileController> ("BrakePedal").isBrake = true;
		Button<VehicleShootButton> ("ShootButton");
		Button<ResetVehicleButton> ("ResetButton");
		Obj ("Deleter").AddComponent<Deleter> ();
		// What the menu hands on to a level in the game, for Deleter to clear.
		foreach (var name in new[] { "LevelSelector", "CarSpawner", "CarEnabler" }) Obj (name);
	}
}
