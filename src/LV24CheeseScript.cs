/*
 * Leaves the attached Predmet off until the truck animation stops playing, then turns it on and
 * disables itself.
 */
using UnityEngine;

public class LV24CheeseScript : MonoBehaviour {
    Predmet p;

    public Animation truckAnim;

	// Use this for initialization
	void Start () {
        p = gameObject.GetComponent<Predmet>();
	}
	
	void FixedUpdate () {
        if(!truckAnim.isPlaying)
        {
            p.enabled = true;
            enabled = false;
        }
	}
}
