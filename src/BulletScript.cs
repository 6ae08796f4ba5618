using UnityEngine;

public class BulletScript : MonoBehaviour {
	public float speed = 10;
	public Rigidbody2D rocket;
	public Renderer flash;

	// Use this for initialization
	void Start () {
		flash.GetComponent<Renderer> ().enabled = false;
	}
	public void FireRocket () {
		// The rocket goes along this object's local right axis, so rotating the gun aims it.
		Rigidbody2D rk = Instantiate (rocket, transform.position, transform.rotation) as Rigidbody2D;
		rk.velocity = transform.right*speed;
	}
	void Update () {
		// Read each frame, so a press is neither missed nor read twice; a frozen game fires nothing.
		if (Input.GetButtonDown ("Fire1") && Time.timeScale > 0) {
			FireRocket();
			// The flash renderer is on only in the update where Fire1 was pressed, and off
			// otherwise.
			flash.GetComponent<Renderer> ().enabled = true;
		} else {
			flash.GetComponent<Renderer> ().enabled = false;
		}
	}
}
