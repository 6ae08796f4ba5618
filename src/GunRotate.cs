/*
 * Turns the object each frame so its local x-axis points at the mouse; a cursor straight above
 * gives 90°.
 */
using UnityEngine;

public class GunRotate : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		Vector3 difference = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
		transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg));
	}
}
