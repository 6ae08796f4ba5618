/*
 * Pressing loads scene 1; Start also stores the Player in testObject after 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class ResetVehicleButton : MonoBehaviour {
	
	public GameObject testObject;
	public Sprite DownClick;
	public Sprite UpClick;
	
	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(0.1f);
		testObject = GameObject.FindWithTag ("Player");
	}
	void OnMouseDown () {

		Application.LoadLevel (1);
	}
	
}
