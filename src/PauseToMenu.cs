/*
 * Pressing reloads the current scene after restoring normal time, since timeScale carries across
 * scene loads.
 */
using UnityEngine;

public class PauseToMenu : MonoBehaviour {

	public Sprite DownClick;
	public Sprite UpClick;

	void OnMouseDown () {
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel);
	}
	void OnMouseUp () {
		
	}
}
