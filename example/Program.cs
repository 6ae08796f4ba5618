// Plays one run from the menu with scripted input and prints what happens.
using System;
using System.Linq;
using NewAdmob;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	static void Main () {
		Scenes.Open (0);
		// Engine.Run turns seconds into frames at 60 a second, so 0.1 s is six frames. Open has
		// only built the menu, and the menu's scripts start on the first of these frames.
		Engine.Run (0.1f);
		Console.WriteLine ("Menu: banner " + Admob.bannerUnit + ", interstitial " + Admob.interstitialUnit);
		// Tap sends the click messages straight away, with no frame run between them.
		Scenes.Tap (GameObject.Find ("Play"));
		Engine.Run (0.1f);
		var selection = GameObject.Find ("LevelSelection").GetComponent<LevelSelection> ();
		Console.WriteLine ("Play tapped; level selection: " + Levels (selection));
		selection.Load ("1");
		// A scene load waits for the end of a frame, so the level's objects can only be found
		// after frames have run; 0.2 s is twelve frames.
		Engine.Run (0.2f);
		Console.WriteLine ("Loaded " + Application.scenes[Application.loadedLevel]);

		var car = GameObject.FindWithTag ("Player");
		Input.Press (KeyCode.W);
		Engine.Run (1);
		Input.Release (KeyCode.W);
		Console.WriteLine ("Drove with W for 1 s: x = " + car.transform.position.x + ", speed " + car.GetComponent<Rigidbody2D> ().velocity.magnitude);
		Scenes.Tap (GameObject.Find ("PauseButton"));
		Console.WriteLine ("Paused: time scale " + Time.timeScale + ", pause panel " + (GameObject.Find ("PausePanel") != null));
		Scenes.Tap (GameObject.Find ("Resume"));
		Console.WriteLine ("Resumed: time scale " + Time.timeScale + ", pause panel " + (GameObject.Find ("PausePanel") != null));
		// The pointer is put over the crate in screen pixels, and one frame runs with it there
		// before Fire1 goes down.
		Input.mousePosition = Camera.main.WorldToScreenPoint (GameObject.Find ("Crate").transform.position);
		Engine.Frame ();
		// A press counts as down only for the next frame, because each frame's end clears the down
		// and up sets. The key stays held until it is released.
		Input.Press ("Fire1");
		Engine.Frame ();
		Input.Release ("Fire1");
		Console.WriteLine ("Fired at the crate: gun angle " + GameObject.Find ("Shell").transform.eulerAngles.z + ", muzzle flash " + GameObject.Find ("Muzzle").GetComponent<SpriteRenderer> ().enabled);
		Engine.Run (4);
		// A destroyed object converts to false, as does null.
		Console.WriteLine ("Coins: " + GameObject.Find ("CoinCounter").GetComponent<Text> ().text + "; crate " + (GameObject.Find ("Crate") ? "standing" : "broken"));
		Engine.Run (3);
		Console.WriteLine ("Finish crossed: star menu " + GameObject.Find ("StarMenu").activeSelf + ", stars " + Stars ()
			+ "; saved L1 = " + PlayerPrefs.GetInt ("L1") + ", L2 = " + PlayerPrefs.GetInt ("L2") + ", coins " + PlayerPrefs.GetInt ("ThisLevelCoins"));

		Engine.Run (2);
		Scenes.Tap (GameObject.Find ("Back"));
		Engine.Run (0.1f);
		Console.WriteLine ("Back in the menu: interstitials shown " + Admob.interstitialsShown);
		Scenes.Tap (GameObject.Find ("Play"));
		Engine.Run (0.1f);
		selection = GameObject.Find ("LevelSelection").GetComponent<LevelSelection> ();
		Console.WriteLine ("Level selection: " + Levels (selection));

		selection.Load ("1");
		Engine.Run (0.2f);
		car = GameObject.FindWithTag ("Player");
		car.transform.position = new Vector3 (0, 5);
		Input.Press (KeyCode.W);
		Input.Press (KeyCode.A);
		Engine.Run (0.2f);
		Console.WriteLine ("Level 1 again, lifted to y = 5 with W and A held: turned to " + car.transform.eulerAngles.z + ", x speed " + car.GetComponent<Rigidbody2D> ().velocity.x);
		// The physics step of the next frame finds the overlap with the finish's trigger.
		car.transform.position = GameObject.Find ("Finish").transform.position;
		Engine.Frame ();
		Console.WriteLine ("Put at the finish with no coins: stars " + Stars () + "; saved L1 = " + PlayerPrefs.GetInt ("L1") + ", L2 = " + PlayerPrefs.GetInt ("L2"));
	}

	/// <summary>
	/// Find gives null for inactive objects, and null counts as false, so only stars that are shown
	/// are counted.
	/// </summary>
	static int Stars () {
		return new[] { "Star1", "Star2", "Star3" }.Count (s => GameObject.Find (s));
	}

	static string Levels (LevelSelection selection) {
		// Image 0 is skipped so the labels start at L1: image 1 becomes "L1" and image 9 becomes
		// "L9".
		return string.Join (", ", selection.levels.Skip (1).Select ((image, i) => "L" + (i + 1) + " " + image.sprite.name));
	}
}
