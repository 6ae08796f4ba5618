/*
 * Touch pedal for the car. After 0.1 s it finds the Player and then copies CarController's tuning
 * and state each frame. It tilts the airborne car from the accelerometer and, while touched,
 * pushes the car as W or S would. isGas and isBrake pick which pedal this is.
 */
using UnityEngine;
using System.Collections;

public class VehicleMobileController : MonoBehaviour {

	public GameObject testObject;
	public Vector2 force;
	public int power, reverse;
	public float Rotation;
	public int zoom;
	public float smooth;
	public bool on_roof,isgrounded, isGas, isBrake, isStart;
	public Vector2 dir = Vector2.zero;
	public int normal = 10;
	private Color spriteColor;
	
	IEnumerator Start () {

		yield return new WaitForSeconds(0.1f);
		testObject = GameObject.FindWithTag ("Player");
		
		// isStart is set only in this coroutine, so Update does nothing until testObject has been
		// found.
		StartCoroutine ("CoStart");
		spriteColor = GetComponent<SpriteRenderer>().color;
	}

	IEnumerator CoStart () {
		isStart = true;
		yield return null;
	}
	
	
	void Update () {
		if (isStart) {
			force = testObject.GetComponent<CarController>().force;
			power = testObject.GetComponent<CarController>().power;
			reverse = testObject.GetComponent<CarController>().reverse;
			Rotation = testObject.GetComponent<CarController>().Rotation;
			isgrounded = testObject.GetComponent<CarController>().isgrounded;
			on_roof = testObject.GetComponent<CarController>().on_roof;
			//lerp
			zoom = testObject.GetComponent<CarController>().zoom;
			normal = testObject.GetComponent<CarController>().normal;
			smooth = testObject.GetComponent<CarController>().smooth;
			dir.x = Input.acceleration.x;
			// Example: a tilt of -0.5 passes only this test and adds positive torque, while 0.5
			// passes only the next one. Anything between -0.2 and 0.2 passes both, so the torques
			// cancel.
			if (isgrounded == false && dir.x < 0.2f){
				testObject.GetComponent<Rigidbody2D>().AddTorque (Rotation);
			}
			if (isgrounded == false && dir.x > -0.2f){
				testObject.GetComponent<Rigidbody2D>().AddTorque (-Rotation);
			}
		}
	}

	void OnMouseEnter () {
		// A finger sliding onto the pedal acts at once instead of waiting for a drag.
		OnMouseDrag ();
	}
	
	void OnMouseDrag () {
		if (isGas == true) {
			if (isgrounded == true && on_roof == false) {
				testObject.GetComponent<Rigidbody2D>().AddForce (force*power);
				Camera.main.orthographicSize = Mathf.Lerp (Camera.main.orthographicSize, zoom, Time.deltaTime * smooth);
			} else {
				Camera.main.orthographicSize = Mathf.Lerp (Camera.main.orthographicSize, normal, Time.deltaTime * smooth);
			}
		}
		if (isBrake == true) {
			if (isgrounded == true && on_roof == false) {
				testObject.GetComponent<Rigidbody2D>().AddForce (force*-reverse);
				Camera.main.orthographicSize = Mathf.Lerp (Camera.main.orthographicSize, zoom, Time.deltaTime * smooth);
			} else {
				Camera.main.orthographicSize = Mathf.Lerp (Camera.main.orthographicSize, normal, Time.deltaTime * smooth);
			}
		}
		// Full opacity while pressed, half once the pointer leaves.
		spriteColor.a = 1f;
		GetComponent<SpriteRenderer>().color = spriteColor;
	}
	void OnMouseExit () {
		spriteColor.a = 0.5f;
		GetComponent<SpriteRenderer>().color = spriteColor;
	}
}
