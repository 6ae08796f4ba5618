/*
 * Fire button. After 0.1 s it finds the Shell and Bullet objects and the Muzzle renderer; on
 * release it fires both BulletScript launchers and shows the flash.
 */
using UnityEngine;
using System.Collections;

public class VehicleShootButton : MonoBehaviour {

	public GameObject testObject;
	public GameObject testObject1;
	
	public Sprite DownClick;
	public Sprite UpClick;
	public Renderer flash;
	
	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(0.1f);
		testObject = GameObject.FindWithTag ("Shell");
		testObject1 = GameObject.FindWithTag ("Bullet");
		flash = GameObject.FindWithTag ("Muzzle").GetComponent<Renderer> ();

	}
	
	void OnMouseDown () {
		GetComponent<SpriteRenderer>().sprite = DownClick;

		
	}
	
	/// <summary>
	/// OnMouseUpAsButton runs only when released over the collider that was pressed, so sliding off
	/// cancels the shot.
	/// </summary>
	void OnMouseUpAsButton () {
		testObject.GetComponent<BulletScript>().FireRocket ();
		testObject1.GetComponent<BulletScript>().FireRocket ();
		GetComponent<SpriteRenderer>().sprite = UpClick;
		flash.GetComponent<Renderer> ().enabled = true;
		
	}
}
