/*
 * Pause button that toggles isPause, freezing time and showing testObject while paused.
 */
using UnityEngine;
using System.Collections;

public class PauseMenu : MonoBehaviour {
	GameObject shell;
	GameObject bullet;
	GameObject muzzle;
	GameObject player;
	
	public bool isNoTarget;
	public GameObject testObject;
	public bool isPause;
	
	public Sprite DownClick;
	public Sprite UpClick;
	
	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(0.1f);
		if (isNoTarget) {
			player = GameObject.FindWithTag ("Player");
		}
	}
	
	void OnMouseDown (){
		GetComponent<SpriteRenderer>().sprite = DownClick;
	}
	void OnMouseUp () {
		GetComponent<SpriteRenderer>().sprite = UpClick;
		// ResumePause clears isPause itself, so after resuming there, the next press here pauses
		// again.
		isPause = !isPause;

		if (isPause) {
			// With timeScale 0, BulletScript ignores Fire1 and WaitForSeconds coroutines stop
			// advancing.
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
		if (isPause) {
			testObject.SetActive (true);

		} else {
			testObject.SetActive (false);

		}
		

	}
}
