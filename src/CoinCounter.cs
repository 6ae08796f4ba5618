/*
 * Adds coins sent through PlusCoin to a running total shown in a UI text; Finish saves the total
 * under ThisLevelCoins, which YouWon reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinCounter : MonoBehaviour {
	public int totalCoins;
	public Text coinCounter;
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	public void PlusCoin (int c){
		totalCoins += c;
		coinCounter.text = "" + totalCoins;

	}

	// Finish Level
	public void Finish () {

		PlayerPrefs.SetInt ("ThisLevelCoins", totalCoins);
	}
}
