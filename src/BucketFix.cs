/*
 * Each physics step, moves the tool item back to where this object stood at Start whenever its
 * Nastroj component is not active.
 */
using UnityEngine;

public class BucketFix : MonoBehaviour {
    private Vector3 _initialPosition;
    private Nastroj _nastroj;

	// Use this for initialization
	void Start () {
        _initialPosition = transform.position;
        _nastroj = gameObject.GetComponent<Nastroj>();
	}
	
    void FixedUpdate() {
        if (!_nastroj.Active)
        {
            _nastroj._toolItem.teleport(_initialPosition);
        }
	}
}
