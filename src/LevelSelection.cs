/*
 * Sets up the level select screen. On the first run every level key is seeded, then each level
 * image shows the sprite from spr whose index is stored under its key.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
	public Image[] levels;
	public Sprite[] spr;
	public bool DeleteAll;
	
	void Start () {

		 Time.timeScale = 1;
		
		if (!PlayerPrefs.HasKey ("L1")){
			for (int i = 1; i < levels.Length; i++)
			{
				
				// 4 marks a locked level, and L1 ends at 0, so the first level is open.
				PlayerPrefs.SetInt ("L" + i, 4);
				PlayerPrefs.SetInt ("L1", 0);
				
				print ("Keys " + i + " set");
			}
		}

		for (int i = 1; i < levels.Length; i++){
			levels[i].sprite = spr[PlayerPrefs.GetInt("L"+i)];
		}
		
		// The wipe happens after the sprites are set, so this screen still shows the old progress
		// and the next start seeds the keys again.
		if (DeleteAll) {
			PlayerPrefs.DeleteAll();
		}
	}
	
	void Update () {
		
	}
	
	public void Load (string level){
		Application.LoadLevel("Level" + level);
	}	
}
