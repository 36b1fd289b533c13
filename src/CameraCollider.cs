/*
 * Resets its object each frame to its world position from Start.
 */
using UnityEngine;

public class CameraCollider : MonoBehaviour {
	private Vector3 _initPos;
	void Start() {
		_initPos = gameObject.transform.position;
	}
	void Update () {
		gameObject.transform.position = _initPos;
	}
}
