/*
 * Ends a level. When the Player reaches it, the collected coins are scored against the level's
 * total, stars are shown and saved, and the game freezes. CountDown calls TimeUp, and Damage calls
 * Trigger. Start caches the control buttons and hides the result panels so these calls can use
 * them.
 */
using UnityEngine;
using UnityEngine.UI;

public class YouWon : MonoBehaviour {
	
	public GameObject pauseBt;
	public GameObject timeUp;
	public GameObject gasBt;
	public GameObject brakeBt;
	public GameObject shootBt;
	public GameObject target;
	public GameObject StarMenu;
	public GameObject Star1;
	public GameObject Star2;
	public GameObject Star3;
	
	public bool is1star;
	public bool is2star;
	public bool is3star;
	
	public int coins;
	
	public int [] coinsForLevel;
	
	public int stars;
	
	public int percent;
	
	void Start()
	{
		target = GameObject.FindWithTag ("Player");
		
		// Indexed by scene build index minus one, so entry 0 belongs to scene 1.
		coinsForLevel = new int[9];
		coinsForLevel [0] = 42;
		coinsForLevel [1] = 45;
		coinsForLevel [2] = 50;
		coinsForLevel [3] = 45;
		coinsForLevel [4] = 42;
		coinsForLevel [5] = 35;
		coinsForLevel [6] = 55;
		coinsForLevel [7] = 43;
		coinsForLevel [8] = 60;
		
		// GameObject.Find only finds active objects, so these panels must start active and are
		// hidden here.
		timeUp = GameObject.Find ("TimeUp");
		timeUp.SetActive(false);
		
		StarMenu = GameObject.Find ("StarMenu");
		StarMenu.SetActive(false);
		
		pauseBt = GameObject.Find ("PauseButton");
		gasBt = GameObject.Find ("GasPedal");
		brakeBt = GameObject.Find ("BrakePedal");
		shootBt = GameObject.Find ("ShootButton");
	}

	void SetStars(int per)
	{
		// Above 80 gives three stars, 51–80 gives two, 20–50 gives one, and under 20 gives none.
		if (per > 80) {
			Debug.Log ("3 Stars");
			is3star = true;
			is2star = false;
			is1star = false;
			Star1.SetActive(true);
			Star2.SetActive(true);
			Star3.SetActive(true);
			
			NewAdmob.Admob.ShowInterstitial ();
		} else if (per <= 80 && per > 50) {
			Debug.Log ("2 Stars");
			is3star = false;
			is2star = true;
			is1star = false;
			Star1.SetActive(true);
			Star2.SetActive(true);
			Star3.SetActive(false);
			
			NewAdmob.Admob.ShowInterstitial ();
			
		} else if (per <= 50 && per >= 20) {
			Debug.Log ("1 Stars");
			is3star = false;
			is2star = false;
			is1star = true;
			Star1.SetActive(true);
			Star2.SetActive(false);
			Star3.SetActive(false);
			NewAdmob.Admob.ShowInterstitial ();
			
		} else if (per < 20) {
			Debug.Log ("0 Stars");
			is3star = false;
			is2star = false;
			is1star = false;
			Star1.SetActive(false);
			Star2.SetActive(false);
			Star3.SetActive(false);
			
			NewAdmob.Admob.ShowInterstitial ();
			
		}
		string levelKey = "L" + Application.loadedLevel.ToString();
		// A better earlier result stays; 4 marks a locked level and counts as none.
		int best = PlayerPrefs.GetInt(levelKey) % 4;
		if(is1star)
		{ PlayerPrefs.SetInt(levelKey, Mathf.Max(1, best));
			// Any star count also opens the next level.
			UnlockNext(Application.loadedLevel);
		}
		else if(is2star)
		{
			PlayerPrefs.SetInt(levelKey, Mathf.Max(2, best));
			UnlockNext(Application.loadedLevel);
		}
		else if(is3star)
		{
			UnlockNext(Application.loadedLevel);
			PlayerPrefs.SetInt(levelKey, Mathf.Max(3, best));
			
		}
		else{
			// With zero stars the old best is written back, which turns a stored locked 4 into 0.
			PlayerPrefs.SetInt(levelKey, best);
		}
		
	}
	
	public void UnlockNext(int level)
	{
		// Example: finishing scene 2 updates key L3.
		int next = level + 1;
		string levelKey = "L" + next.ToString();
		
		// A locked 4 becomes 0, the same value LevelSelection gives L1 on first run; stars earned there stay.
		PlayerPrefs.SetInt(levelKey, PlayerPrefs.GetInt(levelKey) % 4);
	}
	
	public void TimeUp () {
		Destroy (pauseBt);
		Destroy (gasBt);
		Destroy (brakeBt);
		Destroy (shootBt);
		NewAdmob.Admob.ShowInterstitial ();
		target.GetComponent<AudioSource>().enabled = false;
		timeUp.SetActive(true);
		
		// Time stays frozen until a button sets timeScale back to 1, as the menu, reload and level
		// select scripts do.
		Time.timeScale = 0;
		
		Debug.Log ("Finished!!!");
		
		NewAdmob.Admob.ShowInterstitial ();
	}
	
	public void Trigger () {
		// Called on reaching the finish and two seconds after the car's damage trigger touches
		// Terrain.
		Destroy (pauseBt);
		Destroy (gasBt);
		Destroy (brakeBt);
		Destroy (shootBt);
		target.GetComponent<AudioSource>().enabled = false;
		StarMenu.SetActive(true);
		
		Time.timeScale = 0;
		
		Debug.Log ("Finished!!!");
		
	}
	
	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "Player"){
			// SendMessage runs Finish at once, so ThisLevelCoins is already saved when it is read
			// on the next line.
			GameObject.Find("CoinCounter").SendMessage ("Finish");
			coins = PlayerPrefs.GetInt ("ThisLevelCoins");
			
			// Integer percent: in scene 3 the total is 50, so 41 coins give 4100 / 50 = 82, which
			// is three stars, and 25 coins give 50, which is one star.
			percent = coins * 100 / coinsForLevel[Application.loadedLevel-1];
			
			SetStars (percent);
			
			Trigger ();
		}
	}
}
