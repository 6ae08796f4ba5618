/*
 * On start, removes the objects named LevelSelector, CarSpawner and CarEnabler, and then itself,
 * each 0.1 s later.
 */
using UnityEngine;

public class Deleter : MonoBehaviour {

	GameObject levelSelector;
	GameObject carSpawner;
	GameObject carEnabler;

	// Use this for initialization
	void Start () {
		levelSelector = GameObject.Find("LevelSelector");
		Destroy(levelSelector, 0.1f);
		carSpawner = GameObject.Find("CarSpawner");
		Destroy(carSpawner, 0.1f);
		carEnabler = GameObject.Find ("CarEnabler");
		Destroy(carEnabler, 0.1f);
		Destroy(gameObject, 0.1f);
	}
}
