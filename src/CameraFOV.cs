/*
 * Toggles the main camera between size 10 and size 15 each time C is released, easing toward the
 * chosen size every frame.
 */
using UnityEngine;

public class CameraFOV : MonoBehaviour {

	bool isZoomed;
	int zoom = 10;
	int normal = 15;
	float smooth = 5.0f;
	
	void Update () {	
		if (Input.GetKeyUp (KeyCode.C)){
			isZoomed = !isZoomed;
		}
		if (isZoomed){
			// Example: at 50 fps t = 0.02 × 5 = 0.1, so size 15 becomes 14.5 on the first zoomed
			// frame.
			Camera.main.orthographicSize = Mathf.Lerp (Camera.main.orthographicSize, zoom, Time.deltaTime * smooth);
		}
		else {
			Camera.main.orthographicSize = Mathf.Lerp (Camera.main.orthographicSize, normal, Time.deltaTime * smooth);
		}		
	}
	
}
