using UnityEngine;

public class DestroyScript : MonoBehaviour {
	public float destroy = 1;


	// Use this for initialization
	void Start () {
		// Removes this object destroy seconds after it starts; the default is 1 s.
		Destroy (gameObject, destroy);
	}
}
