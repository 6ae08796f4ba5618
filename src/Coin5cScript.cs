/*
 * When the Player touches the coin, it adds one to the counter, plays its animation and sound, and
 * removes itself a second later.
 */
using UnityEngine;
using System.Collections;

public class Coin5cScript : MonoBehaviour {

	public AudioClip coinClip;
	IEnumerator OnTriggerEnter2D (Collider2D hit){
		if (hit.gameObject.tag == "Player") {
			// Removing the collider first stops another trigger during that second from counting
			// the coin twice.
			Destroy (GetComponent<Collider2D>());
			GameObject.Find("CoinCounter").SendMessage ("PlusCoin", 1);
			GetComponent<Animation>().Play();
			GetComponent<AudioSource>().PlayOneShot (coinClip);
			yield return new WaitForSeconds (1);
			Destroy (gameObject, 0);
		}
	}
}
