/*
 * Clicking this sprite unfreezes time, shows its pressed sprite and loads scene 0.
 */
using UnityEngine;

public class BackToVehicleSel : MonoBehaviour {
	
	public Sprite DownClick;
	
	void OnMouseDown () {
		Time.timeScale = 1;
		GetComponent<SpriteRenderer>().sprite = DownClick;
		Application.LoadLevel (0);
	}
}
