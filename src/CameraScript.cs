/*
 * Keeps the camera at a fixed x and y offset from the Player while keeping its own starting z,
 * once a target has been found.
 */
using UnityEngine;
using System.Collections;

public class CameraScript : MonoBehaviour {
	
	Transform target;
	public bool isNoTarget;
	public bool enabled = true;	
	public Camera settings;
	public float verticalOffset = 2.0f;
	public float horizontalOffset = 2.0f;
	public Vector3 thisPos = new Vector3();
	
	// Use this for initialization
	IEnumerator Start () {
		// The Player is looked up only after 0.1 s and only when isNoTarget is set; until target
		// is assigned, LateUpdate leaves the camera still.
		yield return new WaitForSeconds(0.1f);
		
		if (isNoTarget) {
			target = GameObject.FindWithTag ("Player").transform;
		}
		thisPos = transform.position;
	}
	
	/// <summary>
	/// LateUpdate runs after every Update, so the camera uses this frame's car position.
	/// </summary>
	void LateUpdate () {
		if (target) {
			MoveCamera();	
		}
	}
	
	void MoveCamera () {
		thisPos.x = target.position.x + horizontalOffset;
		thisPos.y = target.position.y + verticalOffset;
		transform.position = thisPos;
	}	
}
