/*
 * Raises engine pitch with speed: a speed of 10 over audioClipSpeed 5 gives pitch 2, clamped to
 * 1–3.
 */
using UnityEngine;

public class MotorPitch : MonoBehaviour {
	public float audioClipSpeed = 5f;

	void Update () {
		float motorSpeed = GetComponent<Rigidbody2D>().velocity.magnitude/audioClipSpeed;
		
		GetComponent<AudioSource> ().pitch = Mathf.Clamp (motorSpeed, 1, 3);
	}
}
