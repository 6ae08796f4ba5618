/*
 * Drives the player car from the keyboard. Each frame it casts a ray down to decide whether the
 * car is grounded and reads the car's heading to tell whether it is upside down. It then applies
 * thrust on the ground or torque in the air. The heading and the flags are public, so
 * VehicleMobileController can copy them, and FixedUpdate caps the speed.
 */
using UnityEngine;

public class CarController : MonoBehaviour {
	public Transform car;
	public Transform fwheel;
	public Transform bwheel;
	public float maxSpeed = 200f;
	public int power;
	public int reverse;
	public float Rotation = 750f;
	public bool on_roof;
	public bool isgrounded;
	public Transform raycast;
	public float distToGround = 1.0f;
	public bool isRaycastDebug;
	
	public Vector2 max;
	public float distance;
	public Vector2 force;
	public int zoom = 10;
	public int normal = 15;
	public float smooth = 5.0f;
	public Vector3 trigfunction;
	
	void Start () {
		max.Set (8,8);
	}
	
	void Update () {
		if (isRaycastDebug) {
			Debug.DrawRay(raycast.position, -Vector2.up * distToGround, Color.red);
		}
		RaycastHit2D hit = Physics2D.Raycast(raycast.position, -Vector2.up, distToGround);
		// Negative when the hit point lies below the car's pivot; 0 when the ray hits nothing.
		distance = hit.collider != null ? hit.point.y - transform.position.y : 0f;
		// World direction of the car's local right axis. Its x turns negative once the car has
		// rotated past vertical, which sets on_roof, and it is also the thrust direction.
		trigfunction = car.TransformDirection(Vector3.right);
		force.Set (trigfunction.x, trigfunction.y);
		
		
		if (trigfunction.x < 0) {
			on_roof = true;
		}
		if (trigfunction.x > 0) {
			on_roof = false;
		}
		
		// Example: a hit 1.3 below the pivot gives -1.3, so the car is grounded. Exactly -1 leaves
		// the flag as it was, as an x of exactly 0 does for on_roof.
		if (distance < -1f) {
			isgrounded = true;
		}
		if (distance > -1f) {
			isgrounded = false;
		}
		
		if (isgrounded == true && on_roof == false) {
			if(Input.GetKey (KeyCode.W)){
				GetComponent<Rigidbody2D>().AddForce (force*power);
				Camera.main.orthographicSize = Mathf.Lerp (Camera.main.orthographicSize, zoom, Time.deltaTime * smooth);
				
				
			}
			else if (!Input.GetKey(KeyCode.S)) {
				Camera.main.orthographicSize = Mathf.Lerp (Camera.main.orthographicSize, normal, Time.deltaTime * smooth);
			}
			
			if(Input.GetKey(KeyCode.S)) {
				GetComponent<Rigidbody2D>().AddForce (force*-reverse);
				Camera.main.orthographicSize = Mathf.Lerp (Camera.main.orthographicSize, zoom, Time.deltaTime * smooth);
			}
			else if (!Input.GetKey(KeyCode.W)) {
				Camera.main.orthographicSize = Mathf.Lerp (Camera.main.orthographicSize, normal, Time.deltaTime * smooth);
			}
		}
		
		if (isgrounded == false) {
			if(Input.GetKey (KeyCode.A)){
				GetComponent<Rigidbody2D>().AddTorque (Rotation);
			}
		}
		if (isgrounded == false) {
			if(Input.GetKey (KeyCode.D)){
				GetComponent<Rigidbody2D>().AddTorque (-Rotation);
			}
		}
		if (on_roof == true) {
			if (Input.GetKeyDown (KeyCode.R)) {
				// After the rotation is zeroed, local up equals world up, so Translate lifts the
				// car 3 units straight up.
				transform.eulerAngles = new Vector3 (0f, 0f, 0f);
				transform.Translate(new Vector3(0f,3f,0f));
			}
		}
	}
	void FixedUpdate() {
		if (GetComponent<Rigidbody2D>().velocity.magnitude > maxSpeed) {
			// Example: velocity (300, 400) has magnitude 500, and with maxSpeed 200 it becomes
			// (120, 160) in the same direction.
			GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity.normalized * maxSpeed;
		}	
	}
}
