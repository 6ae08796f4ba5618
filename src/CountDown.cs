/*
 * Counts the level timer down from the number first shown in its text, displaying rounded seconds.
 * Once the time runs out, it asks YouWon on the Finish object to end the level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CountDown : MonoBehaviour {
	public Text timer;
	float totalTime;
	int finalTime;
	bool finish;
	
	void Start () {
		totalTime = float.Parse (timer.text);
	}
	
	IEnumerator Finish () {
		yield return new WaitForSeconds (0.01f);
		GameObject.Find ("Finish").GetComponent<YouWon>().TimeUp ();
	}
	
	void Update () {
		if (totalTime > 0) {
			totalTime -= Time.deltaTime;
			finalTime = Mathf.RoundToInt(totalTime);
			timer.text = finalTime.ToString();
		}
		else if (totalTime < 1 && finish == false) {
			// The flag makes the timeout fire only once, though Update keeps reaching this branch.
			finish = true;
			StartCoroutine("Finish");
		}
	}
}
