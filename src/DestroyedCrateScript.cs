/*
 * After one second, plays CrateDisappear on its three parts. It destroys the whole object half a
 * second later, giving the animation time to run.
 */
using UnityEngine;
using System.Collections;

public class DestroyedCrateScript : MonoBehaviour {
	public Transform right;
	public Transform left;
	public Transform center;
	
	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds (1);
		right.transform.GetComponent<Animation>().Play ("CrateDisappear");
		left.transform.GetComponent<Animation>().Play ("CrateDisappear");
		center.transform.GetComponent<Animation>().Play ("CrateDisappear");
		yield return new WaitForSeconds (0.5f);
		Destroy (gameObject);
	}
}
