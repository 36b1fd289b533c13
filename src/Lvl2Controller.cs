using UnityEngine;

public class Lvl2Controller : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Mouse handling for this level is driven from here every frame.
        CustomMouseManager.progress();
	}
}
