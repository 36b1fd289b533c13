/*
 * Drifts a cloud leftward at a random speed and sends it back to a stored start point once it
 * passes x = -800.
 */
using UnityEngine;

public class CloudScript : MonoBehaviour {

    private Transform _tran;
    private Vector3 _initialPosition;
    private Vector3 windFactor;

    private void Start () {
        _tran = this.gameObject.transform;

        // The start point is the spawn position shifted by up to 250 units vertically. Only the
        // first placement gets a random x, so after each wrap the cloud restarts at its original
        // x.
        _initialPosition = _tran.position + new Vector3(0, Random.Range(-250.0f, 250.0f), 0);

        _tran.position = new Vector3(Random.Range(0.0f, 2500.0f), _initialPosition.y, _initialPosition.z);

        windFactor = new Vector3(-Random.Range(0.25f, 2.0f), 0, 0);
	}
	
	private void FixedUpdate () {
        _tran.position += windFactor;

        if(_tran.position.x <= -800) 
        {
            _tran.position = _initialPosition;
            windFactor = new Vector3(-Random.Range(0.25f, 2.0f), 0, 0);
        }
	}
}
