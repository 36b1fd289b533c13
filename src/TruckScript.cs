/*
 * Destroys its object 216 physics steps after it starts, about 4.3 seconds at the default 0.02 s
 * step.
 */
using UnityEngine;

public class TruckScript : MonoBehaviour {
    int destroyDelay = 216;

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
        destroyDelay--;
        if (destroyDelay <= 0)
        {
            Destroy(gameObject);
        }
	
	}
}
