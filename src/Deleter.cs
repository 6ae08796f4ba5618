using UnityEngine;

public class Deleter : MonoBehaviour {

	GameObject VehicleSel;
	GameObject CarSpawn;
	GameObject CarEnab;
	GameObject This;

	// Use this for initialization
	void Start () {
		// Menu objects found by name are destroyed 0.1 s after this starts.
		VehicleSel = GameObject.Find("LevelSelector");
		Destroy(VehicleSel, 0.1f);
		CarSpawn = GameObject.Find("CarSpawner");
		Destroy(CarSpawn, 0.1f);
		CarEnab = GameObject.Find ("CarEnabler");
		Destroy(CarEnab, 0.1f);
		This = gameObject;
		Destroy(This, 0.1f);
	}
}
