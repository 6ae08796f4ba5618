using UnityEngine;
using System.Collections;

public class ResumePause : MonoBehaviour {
	GameObject shell;
	GameObject bullet;
	GameObject muzzle;
	GameObject player;
	
	public bool isNoTarget;
	public GameObject testObject;
	public GameObject testObject1;
	public Sprite DownClick;
	public Sprite UpClick;
	
	// Use this for initialization
	IEnumerator Start () {
		// The lookups wait 0.1 s and run only if isNoTarget is set; otherwise the targets stay
		// null.
		yield return new WaitForSeconds(0.1f);
		if (isNoTarget) {
			shell = GameObject.FindWithTag ("Shell");
			bullet = GameObject.FindWithTag ("Bullet");
			muzzle = GameObject.FindWithTag ("Muzzle");
			player = GameObject.FindWithTag ("Player");
		}
	}
	
	void OnMouseDown (){
		GetComponent<SpriteRenderer>().sprite = DownClick;
	}
	void OnMouseUp () {
		GetComponent<SpriteRenderer>().sprite = UpClick;

		// Clearing PauseMenu's flag makes its next press pause the game again.
		testObject.GetComponent<PauseMenu>().isPause = false;
		Time.timeScale = 1;
		// Brings the tagged objects and the player's audio back when they were looked up, then hides testObject1.
		if (isNoTarget) {
			shell.SetActive (true);
			bullet.SetActive (true);
			muzzle.SetActive (true);
			player.GetComponent<AudioSource>().enabled = true;
		}
		
		testObject1.SetActive (false);
	}
}
