using UnityEngine;
using System.Collections;

public class Damage : MonoBehaviour {

	
	public GameObject ps;
	// Use this for initialization
	void Start () 
	{
	
	}
	// Update is called once per frame
	void Update () 
	{

	}
	IEnumerator Finish () 
	{
		// Gives the shown ps object two seconds before Trigger sets timeScale to 0.
		yield return new WaitForSeconds (2);
		GameObject.Find("Finish").GetComponent<YouWon> ().Trigger ();
	}

	void OnTriggerEnter2D(Collider2D col) 
	{
		// Touching terrain turns off the parent's CarController and starts the results.
		if (col.tag == "Terrain") {
			print("Car Dead");
			//Disable Crtl
			transform.parent.GetComponent<CarController>().enabled = false;
			//Show PS
			ps.SetActive(true);
			StartCoroutine(Finish());
	
		}
	}
}
