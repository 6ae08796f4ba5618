/*
 * Runs the main menu: clicking swaps the menu panel for level selection, ads are started or shown
 * on entry, and Escape exits.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	
	
	public GameObject menuObject;
	public GameObject levelSelection;
	
	void OnMouseDown () {
		levelSelection.SetActive (true);
		menuObject.SetActive (false);

	}
	
	void Start () {
		// Less than 10 s since launch counts as the first visit and starts the ads; later visits
		// show the interstitial.
		if(Time.realtimeSinceStartup < 10) {
			
			NewAdmob.Admob.BannerStart("ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID");
			NewAdmob.Admob.InterstitialStart("ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID");
			
		}
		else {
			NewAdmob.Admob.ShowInterstitial();
		}
	}

	void Update(){
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			// When an interstitial is loaded, it is shown on exit instead of quitting at once.
			if (NewAdmob.Admob.Interstitial.IsLoaded ()) {
				NewAdmob.Admob.ShowExitInterstitial ();
			}
			else {
				Application.Quit ();
			}		
		}
	}	
	
}
