/*
 * Keeps an eye sprite 10 units from its start point, pointing toward the mouse cursor in the x-y
 * plane.
 */
using UnityEngine;

public class DogEyes : MonoBehaviour {
    private Vector3 anchor;
    private Transform _tran;
	// Use this for initialization
	void Start () {
        _tran = this.gameObject.transform;
        anchor = this.gameObject.transform.position;
	}
    void Update() {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // z is dropped before normalizing, so depth never shifts the eye; with the cursor exactly
        // on the anchor the direction is zero and the eye sits at the anchor.
        Vector3 dir = Vector3.Normalize(new Vector3(mousePos.x - anchor.x, mousePos.y - anchor.y, 0));
        _tran.position = new Vector3(anchor.x + dir.x * 10, anchor.y + dir.y * 10, anchor.z);
    }
}
