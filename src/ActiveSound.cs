using UnityEngine;

public class ActiveSound : Sound {

	// Use this for initialization
	void Start () {
        // Equal, very large min and max distance keep the volume constant wherever the listener
        // is.
        audio.maxDistance = 50000;
        audio.minDistance = 50000;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
