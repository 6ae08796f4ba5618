/*
 * Handles a bullet's hits. A Crate is replaced by the crate prefab and both disappear, while
 * Terrain gets a sound and a bullet hole.
 */
using UnityEngine;
using System.Collections;

public class OnCollision : MonoBehaviour {
	public Transform crate;
	public Transform bullethole;
	public AudioClip bulletClip;
	//Destroy Crate
	
	IEnumerator OnCollisionEnter2D (Collision2D hit){
		if (hit.gameObject.tag == "Crate"){
			Instantiate (crate, transform.position, transform.rotation);
			Destroy (hit.gameObject);
			Destroy (gameObject);
		}
		//Terrain
		if (hit.gameObject.tag == "Terrain") {
			//Play Sound
			GetComponent<AudioSource> ().PlayOneShot(bulletClip);
			// The collider goes first so no more hits arrive, and the 0.5 s wait lets the sound
			// play from this object before it is destroyed.
			Destroy (GetComponent<Collider2D>());
			Instantiate (bullethole, transform.position, transform.rotation);
			yield return new WaitForSeconds (0.5f);
			Destroy (gameObject);
		}
	}
}
