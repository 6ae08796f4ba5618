/*
 * Stops this object's collider from ever colliding with the collider on the object tagged Player.
 */
using UnityEngine;

public class BulletIgnoreVehicles : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Transform car = GameObject.FindGameObjectWithTag("Player").transform;
		Physics2D.IgnoreCollision (car.GetComponent<Collider2D>(), GetComponent<Collider2D>());
	}
}
