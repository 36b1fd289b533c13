using UnityEngine;

/// <summary>
/// Keeps the eye at a fixed 10 units from its start position, pointing toward the cursor.
/// </summary>
public class DogEyes : MonoBehaviour {
    private Vector3 anchor;
    private Transform _tran;
	// Use this for initialization
	void Start () {
        _tran = this.gameObject.transform;
        anchor = this.gameObject.transform.position;
	}
    void Update() {
        Vector3 mposDiv = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Z is dropped before normalizing so depth does not shorten the offset; a cursor exactly
        // on the anchor gives a zero vector and centres the eye.
        Vector3 posDiv = Vector3.Normalize(new Vector3(mposDiv.x - anchor.x, mposDiv.y - anchor.y, 0));
        _tran.position = new Vector3(anchor.x + posDiv.x * 10, anchor.y + posDiv.y * 10, anchor.z);
    }
}
